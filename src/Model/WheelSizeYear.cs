/*
 * Year entry returned by IRestApi.GetAllYears; slug and name are both ints.
 */
namespace VeldaRa.Model
{
    public class WheelSizeYear
    {
        public int slug { get; set; }
        public int name { get; set; }
    }
}
