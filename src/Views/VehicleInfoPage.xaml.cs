/*
 * Builds a Xamarin.Forms page whose constructor only loads the layout declared in XAML.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Views
{
    public partial class VehicleInfoPage : ContentPage
    {
        public VehicleInfoPage()
        {
            InitializeComponent ();
        }
    }
}
