namespace VeldaRa.Style.Layout
{
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	/// <summary>
	/// Small devices layout documentation.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SmallDevicesLayout : ResourceDictionary
    {
		/// <summary>
		/// Gets shared instance.
		/// </summary>
		public static SmallDevicesLayout SharedInstance { get; } = new SmallDevicesLayout();
		/// <summary>
		/// Initializes a new instance of the <see cref="SmallDevicesLayout"/> class.
		/// </summary>
		public SmallDevicesLayout()
		{
			// Loads the entries declared in the paired XAML file; without this call the dictionary
			// stays empty.
			this.InitializeComponent();
		}
    }
}
