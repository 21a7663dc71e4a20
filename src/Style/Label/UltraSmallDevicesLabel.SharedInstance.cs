/*
 * Provides one shared instance of this resource dictionary through a static property.
 */
using Xamarin.Forms;

namespace VeldaRa.Style.Label
{
  public partial class UltraSmallDevicesLabel : ResourceDictionary
  {
    /// <summary>
    /// Created once when the type initializes; every read returns that same object.
    /// </summary>
    public static UltraSmallDevicesLabel SharedInstance { get; } = new UltraSmallDevicesLabel();
  }
}
