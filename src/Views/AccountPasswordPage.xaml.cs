namespace VeldaRa.Views {
    
    
    public partial class AccountPasswordPage : global::Xamarin.Forms.ContentPage {
        
        public AccountPasswordPage() {
            this.InitializeComponent();
        }
    }
}
