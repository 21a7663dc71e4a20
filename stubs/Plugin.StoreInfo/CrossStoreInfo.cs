// Stand-in for Plugin.StoreInfo: the app store cannot be reached from this machine, so every lookup fails.
using System.Net.Http;
using System.Threading.Tasks;

namespace Plugin.StoreInfo
{
    public class AppInfo
    {
        public string StoreVersion { get; set; }
    }

    public class StoreInfoImplementation
    {
        public Task<AppInfo> GetAppInfo(string appId)
        {
            return Task.FromException<AppInfo>(new HttpRequestException("The app store for " + appId + " cannot be reached."));
        }
    }

    public static class CrossStoreInfo
    {
        public static StoreInfoImplementation Current { get; } = new StoreInfoImplementation();
    }
}
