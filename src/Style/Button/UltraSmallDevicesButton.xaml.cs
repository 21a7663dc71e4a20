using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Style.Button {
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class UltraSmallDevicesButton : ResourceDictionary {
		public UltraSmallDevicesButton() {
			this.InitializeComponent();
		}

		public static UltraSmallDevicesButton SharedInstance { get; } = new UltraSmallDevicesButton();
	}
}
