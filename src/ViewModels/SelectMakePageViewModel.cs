/*
 * Loads the full list of vehicle makes from the REST API the first time the page is shown. That
 * list is the baseline for a name search, and the chosen make is handed on to the year step.
 * MakeList is the bound list: PerformSearch swaps it between the baseline and a filtered copy
 * whenever SearchText changes. Choosing a make runs SelectedMake, which checks the connection,
 * stores the make's slug and name in App's static fields for later pages to read, and navigates to
 * SelectYearPage. IsEnable is a busy flag shared by the selection handler and HasInternet.
 */
using VeldaRa.Model;
using VeldaRa.Resources;
using VeldaRa.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Refit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using XF.Material.Forms.UI.Dialogs;
namespace VeldaRa.ViewModels
{
    public class SelectMakePageViewModel : ViewModelBase
    {
        IPageDialogService _dialogService;
        /// <summary>
        /// Holds the latest search result; it is rebuilt on every non-blank search.
        /// </summary>
        List<WheelSizeMake> ListMakesFiltered;
        /// <summary>
        /// Baseline list from the API. It stays null until the first load succeeds, and that null
        /// is what makes OnNavigatedTo fetch.
        /// </summary>
        List<WheelSizeMake> ListMakesUnfiltered;
        string _searchText;
        public DelegateCommand SearchCommand { get; private set; }
        public SelectMakePageViewModel(INavigationService navigationService, IPageDialogService dialogService) :
        base(navigationService)
        {
            Title = AppResources.lbSelectMake;
            _dialogService = dialogService;
            SearchCommand = new DelegateCommand(PerformSearch);
        }

        List<WheelSizeMake> _makeList;
        WheelSizeMake _makeSelect;
        /// <summary>
        /// Busy flag: false while a selection is being handled, so further selections are ignored
        /// until navigation ends or the connection check fails.
        /// </summary>
        bool _isEnable = true;

        public bool IsEnable
        {
            get
            {
                return _isEnable;
            }
            set
            {
                SetProperty(ref _isEnable, value);
            }
        }
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                SetProperty(ref _searchText, value);
                // Refilters on every change, after the backing field is set, because PerformSearch
                // reads _searchText.
                PerformSearch();
            }
        }
        public List<WheelSizeMake> MakeList
        {
            get
            {
                return _makeList;

            }
            set
            {
                SetProperty(ref _makeList, value);

            }
        }
        public WheelSizeMake MakeSelect
        {
            get
            {
                return _makeSelect;
            }
            set
            {
                SetProperty(ref _makeSelect, value);
                // Setting null, as OnNavigatedFrom and HasInternet do, clears the selection
                // without navigating. Any non-null value starts SelectedMake, even if it equals
                // the current value.
                if (value != null)
                {
                    SelectedMake();
                }
            }

        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // Clearing on leave means the page shows no selection when the user comes back.
            MakeSelect = null;
        }
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Fetches only once per view-model instance; coming back to this page reuses the
            // loaded list.
            if (ListMakesUnfiltered == null)
            {
                // Disposing the loading dialog at the end of the using block closes it, and this
                // also happens on the early return after an error.
                using (await MaterialDialog.Instance.LoadingDialogAsync(message: AppResources.lbLoading, configuration: App.Current.LoadingConfiguration()))
                {
                    try
                    {
                        MakeList = await RestService.For<IRestApi>(EndPoints.BaseUrl).GetAllMakes(EndPoints.Key);
                    }
                    catch (Exception)
                    {
                        // After any failure the user is told and sent back. ListMakesUnfiltered
                        // stays null, so the next visit tries again.
                        await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, "Server API connection failed. Please, try again later !", "OK");
                        await NavigationService.GoBackAsync();
                        return;
                    }
                    ListMakesUnfiltered = MakeList;
                    MakeSelect = null;
                }

            }
        }
        async Task GetAllMakesAPI()
        {
        }
        public void PerformSearch()
        {
            // Blank or whitespace-only text restores the whole list.
            if (string.IsNullOrWhiteSpace(_searchText))
            {
                MakeList = ListMakesUnfiltered;
                return;
            }

            // Case-insensitive substring match on the make name: typing "bm" keeps a make named
            // "BMW". The result is a new list, so the baseline is never changed.
            ListMakesFiltered = new List<WheelSizeMake>(ListMakesUnfiltered.Where(i => i.name.ToLower().Contains(_searchText.ToLower())));
            MakeList = ListMakesFiltered;
        }
        async void SelectedMake()
        {
            // Re-entry guard: a second selection made while this one runs returns at once.
            if(!IsEnable)
                return;
            IsEnable = false;
            // If there is no connection, HasInternet has already cleared the selection and
            // restored IsEnable, so this only stops.
            if (!await HasInternet())
                return;
            // Later pages send the slug to the API; the name is kept for display.
            App.MakeSlug = MakeSelect.slug;
            App.Make = MakeSelect.name;
            await NavigationService.NavigateAsync("SelectYearPage");
            // Re-enabled only after navigation completes.
            IsEnable = true;
        }
        async Task<bool> HasInternet()
        {
            // Returns true as soon as a connection exists. Otherwise it alerts the user, then
            // undoes the selection and the busy flag so the user can pick again.
            if (App.Current.CheckConnection())
                return true;
            else
            {
                await _dialogService.DisplayAlertAsync("Network", AppResources.lbWifiConnection, "Ok");
                MakeSelect = null;
                IsEnable = true;
                return false;
            }
        }

    }
}
