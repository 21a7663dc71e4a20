/*
 * Checks the vehicle info page reached by row picks. It covers each titled value for a staggered
 * BMW, the torque, thread, offset and pressure rules on other vehicles, and a vehicle shown with
 * dashes and no mounting tools. Choose and Values are shared helpers that the favorite and
 * mounting tests also use.
 */
using System.Linq;
using PhoneStandIn;
using VeldaRa.Resources;
using Xunit;

namespace VeldaRa.Tests
{
    public class VehicleInfoTests
    {
        // Picks rows from the Make list on: make, year, model, engine, tire.
        public static string Choose(Phone phone, string rows)
        {
            var screen = phone.Open("SelectMakePage");
            foreach (var row in rows.Split(' '))
            {
                // Each number is a pick on the list then showing, so "2 1 1 1 3" reaches BMW,
                // 2020, 3 Series, 320i and its third tire; the last screen is returned.
                screen = phone.Do("pick " + row);
            }
            return screen;
        }

        // The values shown under a title on the vehicle info page.
        public static string[] Values(string screen, string title)
        {
            var lines = screen.Replace("\r", "").Split('\n');
            // The range stops one short of the end, so i + 1 stays inside the array and a title on
            // the last line gives nothing. A title shown twice, as Size is for front and rear,
            // gives both values in screen order.
            return Enumerable.Range(0, lines.Length - 1).Where(i => lines[i] == title).Select(i => lines[i + 1]).ToArray();
        }

        [Fact]
        public void AStaggeredVehicleShowsItsWheelDataAndHomeAndBackLeaveIt()
        {
            var phone = Device.Start();
            var info = Choose(phone, "2 1 1 1 3");
            Assert.StartsWith("== " + AppResources.lbInformation + " ==", info);
            Assert.Equal("BMW", Values(info, "Make").Single());
            Assert.Equal("3 Series", Values(info, "Model").Single());
            Assert.Equal("2020", Values(info, "Year").Single());
            Assert.Equal("320i [G20]", Values(info, "Engine/Trim").Single());
            Assert.Equal("Europe", Values(info, "Market").Single());
            // The tire appears here in uppercase EIXO, while the load index drops the space, so 93
            // Y becomes 93Y.
            Assert.Equal("EIXO [F] 225/40R19 93 Y EIXO [R] 255/35R19 96 Y (OEM RFT)", Values(info, "Tire").Single());
            Assert.Equal("8Jx19 ET27mm", Values(info, "Rim Diameter").Single());
            Assert.Equal("5x112mm", Values(info, "Bolt Pattern").Single());
            Assert.Equal("66.6mm", Values(info, "Hub").Single());
            Assert.Equal("M14 mm x  1.25mm", Values(info, "Thread").Single());
            // Front and rear offsets, 27mm and 40mm, share one line; the rim line carries the
            // front one as ET27mm.
            Assert.Equal(AppResources.lbEixoFront + " 27mm | " + AppResources.lbEixoRear + " 40mm", Values(info, "Offset").Single());
            Assert.Equal("8\"", Values(info, "Width").Single());
            Assert.Equal("BOLT", Values(info, "Lock Type").Single());
            // 140 Nm times 0.7376 is about 103 lbf-ft.
            Assert.Equal("140 Nm  / 103lbf-ft", Values(info, "Torque").Single());
            Assert.Contains(AppResources.lbTireFront, info);
            Assert.Equal(new[] { "225/40R19", "255/35R19" }, Values(info, "Size"));
            Assert.Equal(new[] { "93Y", "96Y" }, Values(info, "Load Index"));
            Assert.Equal(new[] { "36 PSI", "41 PSI" }, Values(info, "Pressure"));
            Assert.Contains("[" + AppResources.lbMountingOptions + "]", info);

            Assert.StartsWith("== Tire Info ==", phone.Do("tap BACK"));
            phone.Do("pick 3");
            // HOME asks for confirmation before returning to the main page, and Yes gives it.
            Assert.Contains("!! " + AppResources.lbInformationMessageTitle + ": " + AppResources.lbReturnHomeScreen, phone.Do("tap HOME"));
            Assert.Contains("[Select Vehicle]", phone.Do("tap " + AppResources.lbYes));
        }

        /// <summary>
        /// 1 1 1 1 1 is Audi's first vehicle, and 120 Nm gives about 89 lbf-ft. The two 4 rows are
        /// Toyota's, whose torque is a range, with 110 and 130 Nm giving 81.13 and 95.88. 2 1 1 2 2
        /// is the 330i's staggered winter pair.
        /// </summary>
        [Theory]
        [InlineData("1 1 1 1 1", "Torque", "120 Nm  / 89lbf-ft", "Thread", "M14 mm x  1.5mm")]
        [InlineData("4 1 1 1 1", "Torque", "110  / 81.13 lbf-ft -  130 Nm / 95.88lbf-ft")]
        [InlineData("4 1 1 1 2", "Pressure", "---")]
        [InlineData("2 1 1 2 2", "Offset", "40mm", "Pressure", "---")]
        public void TheWheelDataFollowTheirRules(string rows, params string[] titlesAndValues)
        {
            var info = Choose(Device.Start(), rows);
            // Arguments come as title and value pairs. First is taken because a staggered vehicle
            // can show a title more than once.
            for (int i = 0; i < titlesAndValues.Length; i += 2)
            {
                Assert.Equal(titlesAndValues[i + 1], Values(info, titlesAndValues[i]).First());
            }
        }

        [Fact]
        public void AVehicleWithNothingKnownShowsDashesAndNoMountingOptions()
        {
            var info = Choose(Device.Start(), "3 1 1 1 1");
            foreach (var title in new[] { "Hub", "Bolt Pattern", "Offset", "Thread", "Torque", "Pressure" })
            {
                // Every unknown value shows as three dashes.
                Assert.Equal("---", Values(info, title).Single());
            }
            Assert.DoesNotContain("[" + AppResources.lbMountingOptions + "]", info);
            // With no tools the mounting button is replaced by a message.
            Assert.Contains("No mounting tools found for this vehicle", info);
        }
    }
}
