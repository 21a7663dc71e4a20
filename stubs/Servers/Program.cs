// Stand-in servers' entry point: starts the wheel-size web API replacement and the activation (licence) server stand-in on 127.0.0.1, prints the settings that point the app at them, and runs until killed.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace Servers
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string url = "http://127.0.0.1:5080";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--urls" && i + 1 < args.Length)
                {
                    url = args[i + 1];
                }
                else if (args[i].StartsWith("--urls="))
                {
                    url = args[i].Substring("--urls=".Length);
                }
            }

            WebApplication app = StandInServers.Start(url);
            string address = app.Urls.First().TrimEnd('/');
            Console.WriteLine("VELDARA_WHEELSIZE_URL=" + address + StandInServers.WheelSizePath);
            Console.WriteLine("VELDARA_ACTIVATION_URL=" + address + StandInServers.ActivationPath);
            app.WaitForShutdown();
        }
    }
}
