/*
 * Gates the main menu. Before opening the requested page, the command checks for a connection and
 * then asks the activation API whether this device's stored UUID is usable. A missing UUID or a
 * "Bloqueado" reply sends the user to EULAPage to start activation instead of the requested page.
 * Otherwise, a newer app store version blocks entry with an alert, and the requested page opens
 * only when the installed version is not older.
 */
using VeldaRa.Data;
using VeldaRa.Model;
using VeldaRa.Resources;
using VeldaRa.Service;
using VeldaRa.Views;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Refit;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;


namespace VeldaRa.ViewModels
{
    public class MainPageViewModel : ViewModelBase
    {
        public DelegateCommand<string> NavigationScreen { get; private set; }
        private IPageDialogService _dialogService;

        private bool _buttonEnable = true;
        public bool _ButtonEnable
        {
            get { return _buttonEnable; }
            set { SetProperty(ref _buttonEnable, value); }
        }

        public MainPageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
            // ObservesCanExecute ties the command's CanExecute to _ButtonEnable. Bound buttons
            // turn disabled while a navigation runs and enabled again when the property changes
            // back.
            NavigationScreen = new DelegateCommand<string>(NavigationPage).ObservesCanExecute(() => _ButtonEnable);

            _dialogService = dialogService;
        }
        
        async void NavigationPage(string Page)
        {
           
            _ButtonEnable = false;

            // HasInternet re-enables the button itself before it returns false.
            if (!await HasInternet()) { return; }

            if (await CheckUUID())
            {
                await NavigationService.NavigateAsync("EULAPage");
            }
            else
            {
                // Example: store version 2.1 compared with installed 2.0.5 is newer, because the
                // minor part 1 exceeds 0, so the alert replaces navigation.
                if (App.AppStoreVersion > new Version(VersionTracking.CurrentVersion))
                {
                    await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, AppResources.lbNewVersionStore, "OK");
                }
                else
                {
                    await NavigationService.NavigateAsync(Page);
                }
            }

            _ButtonEnable = true;
        }

        async Task<bool> HasInternet()
        {
            if (!App.Current.CheckConnection())
            {
                await _dialogService.DisplayAlertAsync("Network", AppResources.lbWifiConnection, "Ok");
                _ButtonEnable = true;
                return false;
            }

            return true;
        }

        async Task<bool> CheckUUID()
        {
            var oauthToken = "";
            try
            {
                oauthToken = await SecureStorage.GetAsync("UUID");
            }
            catch (Exception ex)
            {
            }

            // A true result means activation is needed. A failed SecureStorage read leaves the
            // empty string and so counts as no UUID.
            if (oauthToken == null || oauthToken == "")
            {
                return true;
            }
            else
            {
                var RestApi = RestService.For<IRestApiDortatro>(EndPoints.BaseUrlDortatroApi);
                ActivationApi _ActivationEmail = new ActivationApi();

                var _return = await RestApi.GetActivation(oauthToken);

                if (_return.Contains("Bloqueado"))
                {   
                    return true;
                }
                return false;
            }
        }
    }
}
