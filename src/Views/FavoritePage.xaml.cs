/*
 * Code-behind for a Xamarin.Forms page whose content is defined entirely in XAML.
 */
using Xamarin.Forms;

namespace VeldaRa.Views
{
    public partial class FavoritePage : ContentPage
    {
        public FavoritePage()
        {
            // Builds the XAML-declared elements; named elements are unavailable until this runs.
            InitializeComponent();
        }
    }
}
