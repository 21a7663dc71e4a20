/*
 * Xamarin.Forms page whose layout is defined in XAML compiled at build time; the code adds no
 * behavior beyond loading it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;

using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
namespace VeldaRa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectMakePage : ContentPage
    {
        public SelectMakePage()
        {
            // Builds the XAML-defined content, so any code added to this constructor must come
            // after this call.
            InitializeComponent();
            
        }
                
    }
}
