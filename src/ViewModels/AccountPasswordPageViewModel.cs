/*
 * Finishes device activation. The user enters the activation password for the email passed in by
 * navigation, and the command sends it with a device UUID to the activation API. The UUID is read
 * from SecureStorage, or a new GUID is made when none is stored. Only a successful reply stores
 * the UUID and email, passes them to the parameter table and returns to the navigation root.
 * MainPageViewModel reads the same "UUID" key to decide whether activation is still needed.
 * IsEnable doubles as a busy flag, so repeated taps are ignored while a request runs.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using Refit;
using VeldaRa.Model;
using VeldaRa.Resources;
using VeldaRa.Service;
using VeldaRa.Data;
using Xamarin.Essentials;
using VeldaRa.Views;
using VeldaRa.PDF;
using Prism.Services;

namespace VeldaRa.ViewModels
{
    public class AccountPasswordPageViewModel : ViewModelBase
    {
        public DelegateCommand CommandNavigationEULA { get; private set; }

        private INavigationService _navigationservice { get; }
        private IPageDialogService _pageDialogService;

        private string _entryPassword = "";
        public string EntryPassword
        {
            get { return _entryPassword; }
            set { SetProperty(ref _entryPassword, value); }
        }

        private string Email;

        private ParameterTable _parameterTable = new ParameterTable();

        private bool _isEnable = true;
        public bool IsEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value); }
        }

        public AccountPasswordPageViewModel(INavigationService navigationservice , IPageDialogService dialogService) : base(navigationservice)
        {

            _navigationservice = NavigationService;
            _pageDialogService = dialogService;

            CommandNavigationEULA = new DelegateCommand(() => NavigationMainPage("MainPage"));

            // The alert is started without being awaited, so it appears as the page is built and
            // the constructor does not wait for it to close.
            _pageDialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, AppResources.lbSentActivationCode, "Ok");

        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Email stays null unless the previous page passed an "Email" parameter.
            if (parameters.ContainsKey("Email"))
                Email = (string)parameters["Email"];

        }

        private async void NavigationMainPage(string Page)
        {

            // Busy guard: a second tap while a request is in flight returns at once. The
            // connection-failure return and the normal end both set IsEnable back to true.
            if (!IsEnable) { return; }
            IsEnable = false;

            if (!App.Current.CheckConnection()){ await _pageDialogService.DisplayAlertAsync("Network", AppResources.lbWifiConnection, "Ok"); IsEnable = true; return; }

            string oauthToken = "";

            // A failed read is ignored and leaves the empty string, so a new GUID is generated
            // below.
            try
            {
                oauthToken = await SecureStorage.GetAsync("UUID");
            }
            catch (Exception ex)
            {
               
            }

            if (oauthToken == null || oauthToken == "")
            {
                try
                {
                    oauthToken = Guid.NewGuid().ToString();
                }
                catch (Exception ex)
                {
                   
                }
            }

            var RestApi = RestService.For<IRestApiDortatro>(EndPoints.BaseUrlDortatroApi);
            ActivationApi _ActivationEmail = new ActivationApi();

            var _return = await RestApi.GetSendNewActivationPassword(oauthToken, Email, EntryPassword, DeviceInfo.Name);

            // Any reply without "NaoAtivou" counts as success. On failure nothing is stored, so a
            // newly generated GUID is dropped and the next attempt makes another one.
            if (!_return.Contains("NaoAtivou"))
            {
                await SecureStorage.SetAsync("UUID", oauthToken);
                await SecureStorage.SetAsync("EMAIL", Email);

                var _paramentters = new Parameter()
                {
                    par_email = Email,
                    par_IMEI = oauthToken,
                };

                // Hands the email and UUID to the local parameter table, alongside the
                // SecureStorage copies written just above.
                _parameterTable.UptadeParameter(_paramentters);

                await _pageDialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, AppResources.lbSucessfullyUnlocked, "Ok");

                await NavigationService.GoBackToRootAsync();
            }
            else
            {
                await _pageDialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, AppResources.lbMessageSerialNumber + " " + EntryPassword + " " + AppResources.lbWasNotFound, "Ok");
            }

            IsEnable = true;
        }
    }
}
