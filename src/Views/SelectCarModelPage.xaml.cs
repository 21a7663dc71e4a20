/*
 * Backs a Xamarin.Forms page whose constructor builds the XAML-declared layout through
 * InitializeComponent.
 */
using Xamarin.Forms;

namespace VeldaRa.Views
{
    public partial class SelectCarModelPage : ContentPage
    {
        public SelectCarModelPage()
        {
            InitializeComponent();
        }
    }
}
