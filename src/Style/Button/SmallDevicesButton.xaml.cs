/*
 * A XAML-compiled resource dictionary, with one static shared instance built when the type is
 * initialized.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Style.Button
{
     [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallDevicesButton : ResourceDictionary
    {
        public SmallDevicesButton()
        {
            // Loads the entries from the paired XAML; without this call the dictionary stays
            // empty.
            InitializeComponent();
        }

        public static SmallDevicesButton SharedInstance { get; } = new SmallDevicesButton();
    }
}
