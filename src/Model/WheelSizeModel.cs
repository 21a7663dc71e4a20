/*
 * Model entry returned by IRestApi.GetAllModel: a slug and two name strings.
 */
namespace VeldaRa.Model
{
    public class WheelSizeModel
    {
        public string slug { get; set; }
        public string name { get; set; }
        public string name_en { get; set; }
    }
}
