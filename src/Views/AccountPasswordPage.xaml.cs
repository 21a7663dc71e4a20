/*
 * Code-behind for a Xamarin.Forms page whose content is defined in XAML.
 */
using Xamarin.Forms;

namespace VeldaRa.Views {
    
    
    public partial class AccountPasswordPage : ContentPage {
        
        public AccountPasswordPage() {
            // Builds the XAML-declared controls; without this call the page shows nothing.
            this.InitializeComponent();
        }
    }
}
