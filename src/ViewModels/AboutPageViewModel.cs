/*
 * Fills the About page's bindable text once, in the constructor: the title from resources, the
 * installed app version from VersionTracking after the localized version label, and a fixed
 * database version string. Both version properties raise change notifications through SetProperty.
 */
using VeldaRa.Resources;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Essentials;

namespace VeldaRa.ViewModels
{
    public class AboutPageViewModel : ViewModelBase
    {
        private string _softwareVersion;
        public string SoftwareVersion
        {
            get { return _softwareVersion; }
            set { SetProperty(ref _softwareVersion, value); }
        }

        private string _databaseVersion;
        public string DatabaseVersion
        {
            get { return _databaseVersion; }
            set { SetProperty(ref _databaseVersion, value); }
        }

        public AboutPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            
            Title = AppResources.lbAbout;
            SoftwareVersion = AppResources.lbVersion + " : " + VersionTracking.CurrentVersion;
            DatabaseVersion = "DB: " + "1.0.0";
        }
    }
}
