/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using VeldaRa.Resources;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectTirePage : ContentPage
    {
        public SelectTirePage()
        {
            // Builds the controls declared in the page's XAML; named elements are unset until this
            // runs.
            InitializeComponent();
        }
    }
}
