/*
 * Code-behind for the EULA PDF page; it only loads the page's XAML-defined content.
 */
using VeldaRa.Control;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Views.PDF
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EULA_PDFPage : ContentPage
    {
        public EULA_PDFPage()
        {
            InitializeComponent();
        }
    }
}
