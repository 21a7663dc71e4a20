/*
 * Checks the main page a fresh install shows, the style dictionaries merged for the display size,
 * and the Version History and About pages opened by name.
 */
using System.Linq;
using VeldaRa.Style.Button;
using VeldaRa.Style.Image;
using VeldaRa.Style.Label;
using Xamarin.Essentials;
using Xunit;

namespace VeldaRa.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheMainPageWelcomesAndLeadsToTheLicenceCheck()
        {
            var phone = Device.Start();
            var screen = phone.Screen();
            Assert.Contains(Resources.AppResources.lbWelcome, screen);
            Assert.Contains(Resources.AppResources.lbMsg1MainScreen, screen);
            Assert.Contains(Resources.AppResources.lbMsg1MainScreenP2, screen);
            Assert.Contains("[Select Vehicle]", screen);
            Assert.Contains("Select favorite", screen);
            Assert.Contains("Version History", screen);
            Assert.Contains("About", screen);
            // The app resources hold one merged dictionary, and its own merged dictionaries are
            // the style sets. The default display from Device.Start, 1080x2340 at density 2.75,
            // gets the small-device sets.
            var merged = App.Current.Resources.MergedDictionaries.Single().MergedDictionaries;
            Assert.Contains(SmallDevicesLabel.SharedInstance, merged);
            Assert.Contains(SmallDevicesImage.SharedInstance, merged);
            Assert.Contains(SmallDevicesButton.SharedInstance, merged);

            // Without activation, About leads to the licence check first.
            Assert.StartsWith("== EULA and Privacy Policy ==", phone.Do("tap About"));
        }

        [Fact]
        public void ANarrowDisplayMergesTheUltraSmallStyles()
        {
            // At density 2 this display is 375 units wide, against about 393 for the default. It
            // gets the ultra-small sets in place of the small ones.
            var phone = Device.Start(new DisplayInfo(750, 1334, 2));
            var merged = App.Current.Resources.MergedDictionaries.Single().MergedDictionaries;
            Assert.Contains(UltraSmallDevicesLabel.SharedInstance, merged);
            Assert.Contains(UltraSmallDevicesImage.SharedInstance, merged);
            Assert.Contains(UltraSmallDevicesButton.SharedInstance, merged);
            Assert.DoesNotContain(SmallDevicesLabel.SharedInstance, merged);
            // The main page still renders with these styles.
            Assert.Contains("[Select Vehicle]", phone.Screen());
        }

        [Fact]
        public void VersionHistoryListsTheVersions()
        {
            var screen = Device.Start().Open("VersionHistoryPage");
            Assert.StartsWith("== Version History ==", screen);
            Assert.Contains("Version 1.4.2", screen);
            Assert.Contains("Version 1.4.1", screen);
            Assert.Contains("Version 1.4.0", screen);
        }

        [Fact]
        public void AboutShowsTheAppVersion()
        {
            var screen = Device.Start().Open("AboutPage");
            Assert.Contains("Version : 1.4.2", screen);
        }
    }
}
