/*
 * Shows the EULA step. One command opens the EULA PDF page and then marks OpenedEula. The other
 * asks the user to confirm having read the EULA and, on yes, moves on to AccountRegPage. Both
 * share IsEnable as a busy flag, so only one of these actions runs at a time.
 */
using VeldaRa.Model;
using VeldaRa.Resources;
using VeldaRa.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using XF.Material.Forms.UI.Dialogs;
using Refit;
using System;
using System.Net.Http;
using Xamarin.Essentials;

namespace VeldaRa.ViewModels
{
    public class EULAPageViewModel : ViewModelBase
    {

        public DelegateCommand CommandNavigationAccountPsw { get; private set; }
        public DelegateCommand CommandOpenEula { get; private set; }
        private INavigationService _navigationservice { get; }
        private IPageDialogService _pageDialogService;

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


        private bool _openedEula;
        public bool OpenedEula
        {
            get { return _openedEula; }
            set { SetProperty(ref _openedEula, value); }
        }

        private string Email = "";

        public EULAPageViewModel(INavigationService navigationservice, IPageDialogService dialogService) : base(navigationservice)
        {

            _navigationservice = navigationservice;
            _pageDialogService = dialogService;

            // The target page name is fixed inside the lambda, so the command itself takes no
            // parameter.
            CommandNavigationAccountPsw = new DelegateCommand(() => NavigationAccountReg("AccountRegPage"));

            CommandOpenEula = new DelegateCommand(() => OpenEula("EULA_PDFPage"));
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Email is filled only from navigation parameters and stays empty when none is passed.
            if (parameters.ContainsKey("Email"))
                Email = (string)parameters["Email"];

        }

        private async void OpenEula(string Page)
        {
            if (!IsEnable) { return; }
            IsEnable = false;

            // OpenedEula is set only after the navigation has been awaited, and nothing in this
            // class sets it back to false.
            await _navigationservice.NavigateAsync(Page);

            OpenedEula = true;        
            IsEnable = true;
        }

        private async void NavigationAccountReg(string Page)
        {
            if (!IsEnable) { return; }
            IsEnable = false;
            // Returns true for the Yes button and false for No. Only Yes navigates, and IsEnable
            // is restored either way.
            var confirmacao = await _pageDialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, AppResources.lbReadEULA, AppResources.lbYes, AppResources.lbNo);

            if (confirmacao)
            {
                await _navigationservice.NavigateAsync(Page);
            }
            IsEnable = true;
        }
    }
}
