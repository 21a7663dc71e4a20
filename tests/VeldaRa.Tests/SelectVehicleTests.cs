using System;
using System.Linq;
using VeldaRa.Resources;
using Xamarin.Essentials;
using Xunit;

namespace VeldaRa.Tests
{
    public class SelectVehicleTests
    {
        // The numbered rows of the lists on a screen.
        public static string[] Rows(string screen)
        {
            // Trailing carriage returns are dropped first. A row is then a line longer than two
            // characters that starts with a digit and holds ". ", and only the text after the
            // first ". " is kept: "12. 3 Series" gives "3 Series", while a bare "2020" heading is
            // skipped.
            return screen.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 2 && char.IsDigit(l[0]) && l.Contains(". ")).Select(l => l.Substring(l.IndexOf(". ") + 2)).ToArray();
        }

        [Fact]
        public void MakeYearModelEngineAndTireEachOpenTheNextList()
        {
            var phone = Device.Start();
            Assert.Equal(new[] { "Audi", "BMW", "Honda", "Toyota" }, Rows(phone.Open("SelectMakePage")));
            var years = phone.Do("pick 2");
            Assert.StartsWith("== Year ==", years);
            Assert.Equal(new[] { "2020", "2019" }, Rows(years));
            Assert.Equal(new[] { "3 Series", "X5" }, Rows(phone.Do("pick 1")));
            // Each engine row adds the market and the power to the trim name.
            Assert.Equal(new[] { "320i [G20] (Europe) - 181HP", "330i [G20] (USA ) - 255HP" }, Rows(phone.Do("pick 1")));
            var tires = phone.Do("pick 1");
            Assert.StartsWith("== Tire Info ==", tires);
            Assert.Equal(new[] { "205/60R16 96 H (Winter)", "225/50R17 98 Y (OEM RFT)", "Eixo [F] 225/40R19 93 Y Eixo [R] 255/35R19 96 Y (OEM RFT)" }, Rows(tires));
        }

        [Fact]
        public void EachSearchFiltersItsListAndClearingItShowsAllAgain()
        {
            var phone = Device.Start();
            phone.Open("SelectMakePage");
            // Each step types into the list's search box, checks the filtered rows, clears the box
            // and picks a row to reach the next list. Matching ignores case, since "to" finds
            // Toyota and "winter" finds (Winter). The picks after clearing lead to BMW, 2020, 3
            // Series and 320i.
            var searches = new[]
            {
                new { Placeholder = AppResources.lbSearchMake, Text = "to", Found = new[] { "Toyota" }, Pick = "pick 2", All = 4 },
                new { Placeholder = AppResources.lbSearchYear, Text = "19", Found = new[] { "2019" }, Pick = "pick 1", All = 2 },
                new { Placeholder = AppResources.lbSearchModel, Text = "x", Found = new[] { "X5" }, Pick = "pick 1", All = 2 },
                new { Placeholder = AppResources.lbSearchEngine, Text = "330", Found = new[] { "330i [G20] (USA ) - 255HP" }, Pick = "pick 1", All = 2 },
                new { Placeholder = AppResources.lbSearchTire, Text = "winter", Found = new[] { "205/60R16 96 H (Winter)" }, Pick = "pick 1", All = 3 },
            };
            foreach (var search in searches)
            {
                Assert.Equal(search.Found, Rows(phone.Do("type " + search.Placeholder + "=" + search.Text)));
                Assert.Equal(search.All, Rows(phone.Do("type " + search.Placeholder + "=")).Length);
                phone.Do(search.Pick);
            }
        }

        [Fact]
        public void AStaggeredWinterRunFlatPairShowsBothAxlesAndBothTags()
        {
            var phone = Device.Start();
            phone.Open("SelectMakePage");
            foreach (var row in new[] { 2, 1, 1, 2 })
            {
                phone.Do("pick " + row);
            }
            // Rows 2, 1, 1, 2 lead to the 330i's tires; Screen reads the current screen without
            // acting.
            Assert.Equal(new[] { "225/45R18 95 Y (OEM RFT)", "Eixo [F] 225/45R18 95 V Eixo [R] 255/40R18 99 V (Winter OEM RFT)" }, Rows(phone.Screen()));
        }

        [Fact]
        public void WhenTheApiFailsEachListAlertsAndGoesBack()
        {
            var phone = Device.Start();
            var api = Environment.GetEnvironmentVariable("VELDARA_WHEELSIZE_URL");
            var back = phone.Screen();
            try
            {
                // Each step first runs with the API pointed at port 1. There it must alert and,
                // after OK, return exactly to the screen held in back. It then runs again with the
                // real address, so the next step starts one list further.
                foreach (var step in new Func<string>[] { () => phone.Open("SelectMakePage"), () => phone.Do("pick 2"), () => phone.Do("pick 1"), () => phone.Do("pick 1"), () => phone.Do("pick 1") })
                {
                    Environment.SetEnvironmentVariable("VELDARA_WHEELSIZE_URL", "http://127.0.0.1:1/v1/");
                    Assert.Contains("!! " + AppResources.lbInformationMessageTitle + ": Server API connection failed.", step());
                    Assert.Equal(back, phone.Do("tap OK"));
                    Environment.SetEnvironmentVariable("VELDARA_WHEELSIZE_URL", api);
                    back = step();
                }
                // After the five steps the walk has reached the tire list.
                Assert.StartsWith("== Tire Info ==", back);
            }
            finally
            {
                // Restores the address for later tests even when an assertion fails.
                Environment.SetEnvironmentVariable("VELDARA_WHEELSIZE_URL", api);
            }
        }

        [Fact]
        public void WithoutNetworkPickingAlertsAndStays()
        {
            var phone = Device.Start();
            phone.Open("SelectMakePage");
            Connectivity.NetworkAccess = NetworkAccess.None;
            var screen = phone.Do("pick 1");
            Assert.StartsWith("== Make ==", screen);
            Assert.Contains("!! Network: " + AppResources.lbWifiConnection, screen);
            screen = phone.Do("tap Ok");
            Assert.StartsWith("== Make ==", screen);
            // "!!" marks an alert on the screen, so its absence shows that Ok closed it.
            Assert.DoesNotContain("!!", screen);
        }
    }
}
