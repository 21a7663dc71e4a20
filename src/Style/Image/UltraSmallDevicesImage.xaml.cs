using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Style.Image {
    /// <summary>
    ///Image Size Ultra Small Devices  
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UltraSmallDevicesImage : ResourceDictionary {
        
        /// <summary>
        /// InitializeComponent loads the compiled XAML styles. App.LoadStyles merges the one shared
        /// instance when the screen is 375 units wide or less.
        /// </summary>
        public UltraSmallDevicesImage() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Shared Instance
        /// </summary>
        public static UltraSmallDevicesImage SharedInstance { get; } = new UltraSmallDevicesImage();
    }
}
