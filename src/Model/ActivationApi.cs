/*
 * Plain holder for a code and desc string pair.
 */
namespace VeldaRa.Model
{
    public class ActivationApi
    {
        public string code { get; set; }
        public string desc { get; set; }
        public ActivationApi()
        {
        }
    }
}
