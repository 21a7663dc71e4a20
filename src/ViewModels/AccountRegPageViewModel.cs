/*
 * Starts registration. The user's email is checked locally and then sent to the activation API.
 * When the reply contains "Email", the app moves to AccountPasswordPage and passes that address as
 * the "Email" parameter. Server and network failures end in an alert instead. IsEnable acts as a
 * busy flag, so repeated taps do nothing while a request runs.
 */
using VeldaRa.Model;
using VeldaRa.Resources;
using VeldaRa.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using XF.Material.Forms.UI.Dialogs;
using System;
using System.Net.Http;
using Refit;
using System.Net.Mail;
using Xamarin.Essentials;


namespace VeldaRa.ViewModels
{
    public class AccountRegPageViewModel : ViewModelBase
    {
        public DelegateCommand CommandNavigationAccountReg { get; private set; }
        private INavigationService _navigationservice { get; }
        private IPageDialogService _dialogService { get; }

        private string _entryEmail = "";
        public string EntryEmail
        {
            get { return _entryEmail; }
            set { SetProperty(ref _entryEmail, value); }
        }

        private bool _isEnable = true;
        public bool IsEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value); }
        }

        public AccountRegPageViewModel(INavigationService navigationservice, IPageDialogService pageDialogService) : base(navigationservice)
        {
            _navigationservice = navigationservice;
            _dialogService = pageDialogService;
            CommandNavigationAccountReg = new DelegateCommand(() => NavigationAccountReg("AccountPasswordPage"));
           
        }

        async void NavigationAccountReg(string Page)
        {          
            // Busy guard. Each return below, and the normal end of the method, restore IsEnable.
            if (!IsEnable) { return; }
            IsEnable = false;
            var _result = "";

            if (!IsValidEmail(EntryEmail))
            {
                await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, AppResources.lbInvalidEmail, "OK");
                IsEnable = true;
                return;
            }

            // The connection check sits inside the using block, so the loading dialog is disposed,
            // and closes, on that early return too.
            using (var progress = await MaterialDialog.Instance.LoadingDialogAsync(message: "Waiting for response from server...", configuration: App.Current.LoadingConfiguration()))
            {
                if (!App.Current.CheckConnection())
                {
                    await _dialogService.DisplayAlertAsync("Network", AppResources.lbWifiConnection, "Ok");
                    IsEnable = true;
                    return;
                }

                // A dedicated HttpClient caps the request at 30 seconds. A timeout surfaces as an
                // exception and is caught below like any other failure.
                var RestApi = RestService.For<IRestApiDortatro>(new HttpClient()
                {
                    BaseAddress = new Uri(EndPoints.BaseUrlDortatroApi),
                    Timeout = TimeSpan.FromSeconds(30)

                });

                ActivationApi _ActivationEmail = new ActivationApi();
                
                try
                {
                    _result = await RestApi.GetSendNewActivation(EntryEmail);
                }
                catch
                {
                    // Any exception becomes the "ServerError" marker, which selects the
                    // connection-failed alert below.
                    _result = "ServerError";
                }
            }
            
            // These decisions run after the using block, so the loading dialog is gone before
            // navigating or alerting. A reply containing "Email" means the code was sent. Any
            // other reply that does not contain "ServerError", including an empty one, gets the
            // offline message.
            if (_result.Contains("Email"))
            {
                var par1 = new NavigationParameters
                {
                    {"Email",  EntryEmail}
                };
                await _navigationservice.NavigateAsync(Page, par1);
            }
            else
            {
                if(_result.Contains("ServerError"))
                {
                    await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, "Server API connection failed. Please, try again later !", "OK");
                }
                else
                {
                    await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, "The server is currently offline. Please, try again later !", "OK", "OK");
                }               
            }

            IsEnable = true;
        }

        /// <summary>
        /// Accepts only strings that MailAddress parses and whose parsed Address equals the whole
        /// input. A display-name form, such as a name followed by an address in angle brackets,
        /// therefore parses but is rejected. Parse failures, including null or empty input, return
        /// false.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
    }
}
