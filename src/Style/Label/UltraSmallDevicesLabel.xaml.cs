/*
 * Constructing the dictionary runs InitializeComponent, so every instance registers its keyed
 * styles at creation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Style.Label
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UltraSmallDevicesLabel : ResourceDictionary
    {
        public UltraSmallDevicesLabel()
        {
            InitializeComponent();
        }
    }
}
