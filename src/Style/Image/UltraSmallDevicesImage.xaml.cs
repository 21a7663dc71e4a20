namespace VeldaRa.Style.Image {
    /// <summary>
    ///Image Size Ultra Small Devices  
    /// </summary>
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class UltraSmallDevicesImage : global::Xamarin.Forms.ResourceDictionary {
        
        public UltraSmallDevicesImage() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Shared Instance
        /// </summary>
        public static UltraSmallDevicesImage SharedInstance { get; } = new UltraSmallDevicesImage();
    }
}
