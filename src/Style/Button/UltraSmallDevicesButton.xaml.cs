/*
 * A resource dictionary filled from its compiled XAML and exposed as one shared instance.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Style.Button {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UltraSmallDevicesButton : ResourceDictionary {
		public UltraSmallDevicesButton() {
			this.InitializeComponent();
		}

		/// <summary>
		/// Created once when the type initializes, so every read returns the same dictionary.
		/// </summary>
		public static UltraSmallDevicesButton SharedInstance { get; } = new UltraSmallDevicesButton();
	}
}
