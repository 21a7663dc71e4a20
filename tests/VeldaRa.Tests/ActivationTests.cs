using VeldaRa.Resources;
using Xamarin.Essentials;
using Xunit;

namespace VeldaRa.Tests
{
    public class ActivationTests
    {
        const string EulaTitle = "== EULA and Privacy Policy ==";

        /// <summary>
        /// Walks to the Create Account form. The terms must be opened and left before Get Started
        /// is tapped, because the EULA shows that button disabled until then, and Yes answers the
        /// prompt that Get Started raises.
        /// </summary>
        static PhoneStandIn.Phone AtCreateAccount()
        {
            var phone = Device.Start();
            phone.Do("tap Select Vehicle");
            phone.Do("tap Read our Terms...");
            phone.Do("back");
            phone.Do("tap " + AppResources.btnGetStarted);
            phone.Do("tap " + AppResources.lbYes);
            return phone;
        }

        [Fact]
        public void TheLicenceServerRefusesTheCodeAndTheAppStaysLocked()
        {
            var phone = Device.Start();
            var eula = phone.Do("tap Select Vehicle");
            Assert.StartsWith(EulaTitle, eula);
            Assert.Contains("[" + AppResources.btnGetStarted + "] (disabled)", eula);
            Assert.Contains("(EULA_EZ_COLLETS.pdf)", phone.Do("tap Read our Terms..."));
            // Carriage returns are removed so the button name followed by a bare line break
            // matches either line ending, and the missing (disabled) mark shows the button is now
            // enabled.
            Assert.Contains("[" + AppResources.btnGetStarted + "]\n", phone.Do("back").Replace("\r", ""));
            Assert.Contains(AppResources.lbReadEULA, phone.Do("tap " + AppResources.btnGetStarted));
            Assert.StartsWith("== Create Account ==", phone.Do("tap " + AppResources.lbYes));

            phone.Do("type " + AppResources.phValidEmail + "=me@example.com");
            var code = phone.Do("tap Login");
            Assert.StartsWith("== Activation Code ==", code);
            Assert.Contains(AppResources.lbSentActivationCode, code);
            phone.Do("tap Ok");
            phone.Do("type " + AppResources.phValidCode + "=123456");
            var refused = phone.Do("tap Login");
            Assert.Contains(AppResources.lbMessageSerialNumber + " 123456 " + AppResources.lbWasNotFound, refused);
            Assert.Contains("was not found in the database!", refused);

            phone.Do("tap Ok");
            phone.Do("back");
            phone.Do("back");
            phone.Do("back");
            // Three backs return to the main page, and meeting the EULA again on Select Vehicle
            // shows that no activation was kept.
            Assert.StartsWith(EulaTitle, phone.Do("tap Select Vehicle"));
        }

        [Theory]
        [InlineData("")]
        [InlineData("not-an-email")]
        public void AnInvalidEmailIsNotSent(string email)
        {
            var phone = AtCreateAccount();
            phone.Do("type " + AppResources.phValidEmail + "=" + email);
            var screen = phone.Do("tap Login");
            // The empty and the malformed address both keep the form open with the invalid-email
            // message instead of reaching the Activation Code screen.
            Assert.StartsWith("== Create Account ==", screen);
            Assert.Contains(AppResources.lbInvalidEmail, screen);
        }

        [Fact]
        public void AStoredActivationThatTheServerBlocksLeadsToTheEula()
        {
            var phone = Device.Start();
            SecureStorage.SetAsync("UUID", "a-device-once-activated");
            Assert.StartsWith(EulaTitle, phone.Do("tap About"));
        }

        [Fact]
        public void WithoutNetworkTheMainPageAlerts()
        {
            var phone = Device.Start();
            // Start sets access back to Internet for each phone, so cutting it here lasts only for
            // this test.
            Connectivity.NetworkAccess = NetworkAccess.None;
            var screen = phone.Do("tap Select favorite");
            Assert.Contains("[Select Vehicle]", screen);
            Assert.Contains("!! Network: " + AppResources.lbWifiConnection, screen);
        }
    }
}
