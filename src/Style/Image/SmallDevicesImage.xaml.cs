/*
 * Compiled XAML resource dictionary, with one static instance created once and shared through a
 * read-only property.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VeldaRa.Style.Image
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class SmallDevicesImage : ResourceDictionary
	{
        public static SmallDevicesImage SharedInstance { get; } = new SmallDevicesImage ();

        public SmallDevicesImage ()
		{
			// Loads the resources declared in the paired XAML markup into this dictionary.
			InitializeComponent ();
		}
	}
}
