/*
 * Xamarin.Forms page whose layout and content are loaded from its paired XAML markup.
 */
using Xamarin.Forms;

namespace VeldaRa.Views
{
    
    public partial class EULAPage : ContentPage
    {
        public EULAPage()
        {
            // Must run first, because elements named in XAML stay null until it does.
            InitializeComponent();
        }
    }
    
}
