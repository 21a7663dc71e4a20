/*
 * Exposes the EULA PDF file name as a change-notifying File property, set once when the view model
 * is constructed.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace VeldaRa.PDF.ViewModels
{
	public class EULA_PDFPageViewModel : BindableBase
	{
		public EULA_PDFPageViewModel()
		{
			File = "EULA_EZ_COLLETS.pdf";
		}

		string _file;
		public string File
		{
			get => _file;
			set => SetProperty(ref _file, value);
		}
	}
}
