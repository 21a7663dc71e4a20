/*
 * Checks which mounting tools the app offers. It does so through the Mounting Options page for the
 * staggered BMW 320i, whose info page shows a 66.6mm hub and a 5x112mm bolt pattern. It also calls
 * ToolsTable queries that take bore, bolt circle and bolt count.
 */
using System.Linq;
using VeldaRa.Data;
using VeldaRa.Resources;
using Xunit;

namespace VeldaRa.Tests
{
    public class MountingOptionsTests
    {
        /// <summary>
        /// Part numbers keep the order ToolsTable returns them in, so the comparisons below also
        /// check order.
        /// </summary>
        static string[] PartNumbers(System.Collections.Generic.List<Model.Tools> tools)
        {
            return tools.Select(t => t.to_Partnumber).ToArray();
        }

        [Fact]
        public void EachToolTypeShowsTheToolsThatFitTheVehicle()
        {
            var phone = Device.Start();
            VehicleInfoTests.Choose(phone, "2 1 1 1 3");
            var options = phone.Do("tap " + AppResources.lbMountingOptions);
            Assert.StartsWith("== Mounting Options ==", options);
            Assert.Contains("{Select tool to see the benefits: Cone | Collet | Speed Plate | Kit}", options);

            var cone = phone.Do("choose Cone");
            // 66.6 lies in the cone's 63-71 mm. The two flanges after it are the ones
            // GetFlangeTools gives for a 112 circle and 5 bolts.
            Assert.Equal(new[] { "PN : EZC-1103 Cone 63-71 mm", "PN : EZF-3302", "PN : EZF-3301" }, SelectVehicleTests.Rows(cone));
            Assert.Contains("(cone_medium.png)", cone);
            Assert.Contains("Centres European wheels with medium hub bores on the balancer shaft.", cone);
            Assert.Equal(new[] { "PN : EZL-2203 Collet 65-69 mm", "PN : EZF-3302", "PN : EZF-3301" }, SelectVehicleTests.Rows(phone.Do("choose Collet")));
            // The 112 circle lies in this plate's 110-115 mm range for 5 bolts.
            Assert.Equal(new[] { "PN : EZS-4401 Speed plate 5 bolts 110-115 mm" }, SelectVehicleTests.Rows(phone.Do("choose Speed Plate")));
            var kit = phone.Do("choose Kit");
            // No kit fits, as GetKitTools gives none for a 66.6 bore, and the call-for-information
            // text is absent too.
            Assert.Empty(SelectVehicleTests.Rows(kit));
            Assert.DoesNotContain("For more information call", kit);
            Assert.Contains("[Select Vehicle]", phone.Do("tap HOME"));
        }

        [Fact]
        public void ConesAndColletsTakeTheCurrentRangeNearestTheMiddleOfTheBore()
        {
            Device.Start();
            var tools = new ToolsTable();
            // Each bore yields at most one tool. 66.6 falls in EZC-1103's 63-71 mm and in
            // EZL-2203's 65-69 mm, as the page shows, and 74.1 yields no cone.
            Assert.Equal(new[] { "EZC-1103" }, PartNumbers(tools.GetConeTools("66.6")));
            Assert.Equal(new[] { "EZC-1101" }, PartNumbers(tools.GetConeTools("60.1")));
            Assert.Equal(new[] { "EZL-2203" }, PartNumbers(tools.GetColletTools("66.6")));
            Assert.Empty(tools.GetConeTools("74.1"));
        }

        [Fact]
        public void PlatesAndKitsFitTheBoltCountAndCircle()
        {
            Device.Start();
            var tools = new ToolsTable();
            Assert.Equal(new[] { "EZF-3302", "EZF-3301" }, PartNumbers(tools.GetFlangeTools("112", 5)));
            // The same circle with 4 bolts gives nothing, so the bolt count must match.
            Assert.Empty(tools.GetFlangeTools("112", 4));
            Assert.Equal(new[] { "EZS-4401" }, PartNumbers(tools.GetSpeedPlateTools("114.3", 5)));
            // 120 lies outside the plate's 110-115 mm.
            Assert.Empty(tools.GetSpeedPlateTools("120", 5));
            Assert.Equal(new[] { "EZK-5502" }, PartNumbers(tools.GetKitTools("114.3", "60.1", 5)));
            // Kits also depend on the bore: 60.1 gives EZK-5502 and 66.6 gives nothing.
            Assert.Empty(tools.GetKitTools("114.3", "66.6", 5));
        }
    }
}
