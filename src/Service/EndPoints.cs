/*
 * Supplies the API key and two base URLs. Each URL comes from its environment variable when that
 * variable is set, and otherwise from a fixed default.
 */
namespace VeldaRa.Service
{
	public static class EndPoints
	{
		public static string Key { get => "YOUR_WHEEL_SIZE_API_KEY"; }

		public static string BaseUrl { get => System.Environment.GetEnvironmentVariable("VELDARA_WHEELSIZE_URL") ?? "https://api.wheel-size.com/v1/"; }

		public static string BaseUrlDortatroApi { get => System.Environment.GetEnvironmentVariable("VELDARA_ACTIVATION_URL") ?? "http://203.0.113.10:8083/QuaviRoWS/WebServiceVeldaRa.dll/"; }
	}
}
