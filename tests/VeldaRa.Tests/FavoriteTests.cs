using System;
using System.Linq;
using VeldaRa.Data;
using VeldaRa.Model;
using VeldaRa.Resources;
using Xunit;

namespace VeldaRa.Tests
{
    public class FavoriteTests
    {
        [Fact]
        public void TheStarSavesTheVehicleAndTheFavoritePageReopensIt()
        {
            var phone = Device.Start();
            // Rows 2 1 1 1 3 are BMW, 2020, 3 Series, 320i and its third tire, the staggered pair;
            // the empty star shows until it is tapped.
            Assert.Contains("(star_amarelo.png)", VehicleInfoTests.Choose(phone, "2 1 1 1 3"));
            Assert.Contains("(fullstar_amarelo.png)", phone.Do("tap star_amarelo.png"));
            // A second vehicle is opened without starring it, so the Favorite page must still hold
            // a single row.
            VehicleInfoTests.Choose(phone, "1 1 1 1 1");

            var favorites = SelectVehicleTests.Rows(phone.Open("FavoritePage"));
            var row = Assert.Single(favorites);
            // The row keeps the engine without market or power, and the tire in the uppercase EIXO
            // form of the info page rather than the Eixo form of the tire list.
            foreach (var value in new[] { "BMW", "2020", "3 Series", "320i [G20]", "EIXO [F] 225/40R19 93 Y EIXO [R] 255/35R19 96 Y (OEM RFT)" })
            {
                Assert.Contains(value, row);
            }

            var info = phone.Do("pick 1");
            Assert.Contains("(fullstar_amarelo.png)", info);
            Assert.Equal("EIXO [F] 225/40R19 93 Y EIXO [R] 255/35R19 96 Y (OEM RFT)", VehicleInfoTests.Values(info, "Tire").Single());
            Assert.Equal("66.6mm", VehicleInfoTests.Values(info, "Hub").Single());

            // Unstarring and starring again on the same page toggles the saved state; the second
            // pick after going back shows the vehicle is still listed.
            Assert.Contains("(star_amarelo.png)", phone.Do("tap fullstar_amarelo.png"));
            Assert.Contains("(fullstar_amarelo.png)", phone.Do("tap star_amarelo.png"));
            phone.Do("back");
            Assert.Equal("66.6mm", VehicleInfoTests.Values(phone.Do("pick 1"), "Hub").Single());
            Assert.Contains("(star_amarelo.png)", phone.Do("tap fullstar_amarelo.png"));
            // Unstarring and then going back leaves the Favorite page empty, so the removal shows
            // on return.
            Assert.Empty(SelectVehicleTests.Rows(phone.Do("back")));
        }

        [Fact]
        public void AFavoriteThatCannotBeFetchedOrFoundAlertsAndThePageStaysUsable()
        {
            var phone = Device.Start();
            foreach (var tire in new[] { "195/65R15 91 H", "225/50R17 98 Y (OEM RFT)" })
            {
                // Two tires of the 320i are written straight into the table, then one for a 318d,
                // which is not among the engines the Select Vehicle list shows for this car.
                new FavoriteTable().insertFavorite(new Favorite { fav_Make = "BMW", fav_Year = 2020, fav_Model = "3 Series", fav_Engine = "320i [G20]", fav_Tire = tire, fav_MakeSlug = "bmw", fav_YearSlug = 2020, fav_ModelSlug = "3-series", fav_EngineSlug = "3-series-2020-320i-eudm" });
            }
            new FavoriteTable().insertFavorite(new Favorite { fav_Make = "BMW", fav_Year = 2020, fav_Model = "3 Series", fav_Engine = "318d [F30]", fav_Tire = "225/50R17 94 W (OEM RFT)", fav_MakeSlug = "bmw", fav_YearSlug = 2020, fav_ModelSlug = "3-series", fav_EngineSlug = "3-series-2020-318d-eudm" });
            // The picks below assume the page lists the rows in the order inserted: 1 and 2 are
            // the 320i tires, 3 is the 318d.
            phone.Open("FavoritePage");
            var api = Environment.GetEnvironmentVariable("VELDARA_WHEELSIZE_URL");
            try
            {
                Environment.SetEnvironmentVariable("VELDARA_WHEELSIZE_URL", "http://127.0.0.1:1/v1/");
                Assert.Contains("!! " + AppResources.lbInformationMessageTitle + ": Server API connection failed.", phone.Do("pick 2"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("VELDARA_WHEELSIZE_URL", api);
            }
            phone.Do("tap OK");
            // 195/65R15 91 H is not among the tires the 320i's tire list shows, so it is reported
            // as not found.
            Assert.Contains("!! " + AppResources.lbInformationMessageTitle + ": 195/65R15 91 H " + AppResources.lbWasNotFound, phone.Do("pick 1"));
            phone.Do("tap OK");
            Assert.Contains("!! " + AppResources.lbInformationMessageTitle + ": 225/50R17 94 W (OEM RFT) " + AppResources.lbWasNotFound, phone.Do("pick 3"));
            phone.Do("tap OK");
            // After three alerts the page still opens the favorite whose tire exists.
            Assert.Equal("225/50R17 98 Y (OEM RFT)", VehicleInfoTests.Values(phone.Do("pick 2"), "Tire").Single());
        }

        [Fact]
        public void FavoritesAreFoundAndDeletedByTheWholeVehicle()
        {
            // Start is called only for the state it resets; the test works on FavoriteTable
            // without any screen.
            Device.Start();
            var table = new FavoriteTable();
            var summer = new Favorite { fav_Make = "BMW", fav_Year = 2020, fav_Model = "3 Series", fav_Engine = "320i [G20]", fav_Tire = "225/50R17 98 Y", fav_MakeSlug = "bmw" };
            var winter = new Favorite { fav_Make = "BMW", fav_Year = 2020, fav_Model = "3 Series", fav_Engine = "320i [G20]", fav_Tire = "205/60R16 96 H (WINTER)" };
            table.insertFavorite(summer);
            table.insertFavorite(winter);

            // The year is passed as the string 2020 and still matches the stored number. The
            // summer row is told apart by its tire, the only field where the winter row differs.
            Assert.Equal("bmw", table.GetFavorite("BMW", "2020", "3 Series", "320i [G20]", "225/50R17 98 Y").Single().fav_MakeSlug);
            // A different year finds nothing.
            Assert.Empty(table.GetFavoriteListSlug("BMW", "2019", "3 Series", "320i [G20]", "225/50R17 98 Y"));

            // The object passed in is new and has no slug, yet summer is removed and winter kept,
            // so deletion matches on make, year, model, engine and tire.
            table.deleteFavorite(new Favorite { fav_Make = "BMW", fav_Year = 2020, fav_Model = "3 Series", fav_Engine = "320i [G20]", fav_Tire = "225/50R17 98 Y" });
            Assert.Equal("205/60R16 96 H (WINTER)", table.GetFavoriteList().Single().fav_Tire);
        }
    }
}
