/*
 * Make entry returned by IRestApi.GetAllMakes: a slug and two name strings.
 */
namespace VeldaRa.Model
{
    public class WheelSizeMake
    {
        public string slug { get; set; }
        public string name { get; set; }
        public string name_en { get; set; }
    }
}
