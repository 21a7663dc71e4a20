/*
 * Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectYearPage : ContentPage
    {
        public SelectYearPage()
        {
            // Loads the XAML-defined content; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
