/*
 * A resource dictionary whose XAML is compiled at build time, with one shared instance offered for
 * reuse.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Style.Frame
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallDevicesFrame : ResourceDictionary
    {
        public SmallDevicesFrame()
        {
            // Fills this dictionary with the resources declared in its compiled XAML.
            InitializeComponent();
        }

        public static SmallDevicesFrame SharedInstance { get; } = new SmallDevicesFrame();
    }
}
