/*
 * A resource dictionary whose XAML is compiled at build time and also offered as one shared
 * instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Style.Grid
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallDevicesGrid : ResourceDictionary
    {

        public SmallDevicesGrid()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Created once during static initialization, so every read of this property returns the
        /// same dictionary.
        /// </summary>
        public static SmallDevicesGrid SharedInstance { get; } = new SmallDevicesGrid();
    }
}
