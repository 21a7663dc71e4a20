/*
 * Xamarin.Forms content page whose constructor builds its XAML-declared content.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Prism.Mvvm;

namespace VeldaRa.Views
{
    public partial class VersionHistoryPage : ContentPage
    {
        public VersionHistoryPage()
        {
            // Loads the page's XAML markup and creates its declared elements.
            InitializeComponent();
        }
    }
}
