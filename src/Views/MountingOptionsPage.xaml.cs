/*
 * Content page that turns on an experimental Xamarin.Forms flag, then builds its XAML layout.
 */
using Xamarin.Forms;

namespace VeldaRa.Views
{
    public partial class MountingOptionsPage : ContentPage
    {
        public MountingOptionsPage()
        {
            // The flag must be set before InitializeComponent so it is active while the XAML
            // loads.
            Device.SetFlags(new[] { "RadioButton_Experimental" });
            InitializeComponent();
        }
    }
}
