using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using PhoneStandIn;
using Prism.Navigation;
using Xamarin.Essentials;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VeldaRa.Tests
{
    // A new phone with the app freshly installed, on the network, pointed at the stand-in servers.
    public static class Device
    {
        static readonly WebApplication Servers;

        static Device()
        {
            Servers = global::Servers.StandInServers.Start("http://127.0.0.1:0");
            var address = Servers.Urls.First().TrimEnd('/');
            Environment.SetEnvironmentVariable("VELDARA_WHEELSIZE_URL", address + global::Servers.StandInServers.WheelSizePath);
            Environment.SetEnvironmentVariable("VELDARA_ACTIVATION_URL", address + global::Servers.StandInServers.ActivationPath);
        }

        public static Phone Start(DisplayInfo? display = null)
        {
            // Tests may change the network state and the display, so every phone starts on the
            // network and on a 1080 x 2340 display at density 2.75 unless a display is given.
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            DeviceDisplay.MainDisplayInfo = display ?? new DisplayInfo(1080, 2340, 2.75);
            // Clearing the app's static database field makes the new phone open its own database
            // rather than the one left by an earlier test.
            typeof(App).GetField("database", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Each phone gets a fresh folder, named by a new Guid, so no two tests share stored
            // data.
            var folder = Path.Combine(Path.GetTempPath(), "veldara-tests", Guid.NewGuid().ToString());
            return new Phone(folder);
        }

        // Tests begin behind the licence check: they open a page by its name, as the app's navigation does.
        public static string Open(this Phone phone, string path)
        {
            var navigation = (INavigationService)phone.App.Container.Resolve(typeof(INavigationService));
            return phone.Do(() => navigation.NavigateAsync("NavigationPage/MainPage/" + path));
        }
    }
}
