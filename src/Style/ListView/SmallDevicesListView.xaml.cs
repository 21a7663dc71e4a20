/*
 * A XAML-compiled resource dictionary; SharedInstance holds one instance made at type
 * initialization, whose constructor loads the XAML-defined resources.
 */
using VeldaRa.Service;
using VeldaRa.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Style.ListView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmallDevicesListView : ResourceDictionary
    {
        public static SmallDevicesListView SharedInstance { get; } = new SmallDevicesListView();

        public SmallDevicesListView()
        {
            InitializeComponent();
        }
    }
}
