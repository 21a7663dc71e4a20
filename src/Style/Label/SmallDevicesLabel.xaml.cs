/*
 * Exposes a XAML-compiled resource dictionary, plus one shared static instance built during type
 * initialization.
 */
namespace VeldaRa.Style.Label
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallDevicesLabel : ResourceDictionary
    {
        public static SmallDevicesLabel SharedInstance { get; } = new SmallDevicesLabel();

        public SmallDevicesLabel()
        {
            // Loads the resources declared in the paired XAML file; without this call the
            // dictionary stays empty.
            InitializeComponent();
        }
    }
}
