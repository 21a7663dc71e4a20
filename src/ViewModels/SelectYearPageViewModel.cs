/*
 * Fetches the model years available for the make chosen on the previous page, which is read from
 * App.MakeSlug, the first time the page is shown. That list is the baseline for a search on the
 * year text. YearList is the bound list: PerformSearch swaps it between the baseline and a
 * filtered copy whenever SearchText changes. Choosing a year runs SelectedYear, which checks the
 * connection, stores the year's slug and name in App for later pages, and navigates to
 * SelectCarModelPage. IsEnable is a busy flag shared by the selection handler and HasInternet.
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
    public class SelectYearPageViewModel : ViewModelBase
    {
        IPageDialogService _dialogService;
        /// <summary>
        /// Latest search result, rebuilt on every non-blank search.
        /// </summary>
        List<WheelSizeYear> YearsFiltered;
        /// <summary>
        /// Baseline list from the API. It stays null until the first load succeeds, and that null
        /// is what makes OnNavigatedTo fetch.
        /// </summary>
        List<WheelSizeYear> YearsUnfiltered;
        string _searchText;

        public DelegateCommand SearchCommand { get; private set; }

        public SelectYearPageViewModel(INavigationService navigationService, IPageDialogService dialogService) :
        base(navigationService)
        {
            Title = AppResources.lbSelectYear;
            _dialogService = dialogService;
            SearchCommand = new DelegateCommand(PerformSearch);
        }
        List<WheelSizeYear> _yearList;
        WheelSizeYear _yearSelect;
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
                // reads SearchText.
                PerformSearch();
            }
        }
        public List<WheelSizeYear> YearList
        {
            get
            {
                return _yearList;

            }
            set
            {
                SetProperty(ref _yearList, value);

            }
        }
        public WheelSizeYear YearSelect
        {
            get
            {
                return _yearSelect;
            }
            set
            {
                SetProperty(ref _yearSelect, value);
                // Null clears the selection without navigating. Any non-null value starts
                // SelectedYear, even if it equals the current value.
                if (value != null)
                {
                    SelectedYear();
                }
            }

        }
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // Clearing on leave means the page shows no selection when the user comes back.
            YearSelect = null;
        }
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Fetches only once per view-model instance; coming back to this page reuses the
            // loaded years.
            if (YearsUnfiltered == null)
            {
                // Disposing the loading dialog at the end of the using block closes it, and this
                // also happens on the early return after an error.
                using (await MaterialDialog.Instance.LoadingDialogAsync(message: AppResources.lbLoading, configuration: App.Current.LoadingConfiguration()))
                {
                    try
                    {
                        YearList = await RestService.For<IRestApi>(EndPoints.BaseUrl).GetAllYears(EndPoints.Key, App.MakeSlug);
                    }
                    catch (Exception)
                    {
                        // After any failure the user is told and sent back. YearsUnfiltered stays
                        // null, so the next visit tries again.
                        await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, "Server API connection failed. Please, try again later !", "OK");
                        await NavigationService.GoBackAsync();
                        return;
                    }
                    YearsUnfiltered = YearList;
                    YearSelect = null;
                }
            }
        }
        async Task GetAllYearMakeByAPI()
        {
            using (await MaterialDialog.Instance.LoadingDialogAsync(message: AppResources.lbLoading, configuration: App.Current.LoadingConfiguration()))
            {
                YearList = await RestService.For<IRestApi>(EndPoints.BaseUrl).GetAllYears(EndPoints.Key, App.MakeSlug);
                YearsUnfiltered = YearList;
                YearSelect = null;
            }
        }
        async void SelectedYear()
        {
            // Re-entry guard: a second selection made while this one runs returns at once.
            if(!IsEnable)
                return;
            IsEnable = false;
            // If there is no connection, HasInternet has already cleared the selection and
            // restored IsEnable, so this only stops.
            if (!await HasInternet())
                return;
            // Later pages read these App fields; the tire page sends YearSlug to the API as a
            // string.
            App.YearSlug = YearSelect.slug;
            App.Year = YearSelect.name;
            await NavigationService.NavigateAsync("SelectCarModelPage");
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
                YearSelect = null;
                IsEnable = true;
                return false;
            }
        }
        public void PerformSearch()
        {
            // Blank or whitespace-only text restores the full list of years.
            if (string.IsNullOrWhiteSpace(SearchText))
            {
                YearList = YearsUnfiltered;
                return;
            }
            else
            {
                // Substring match on the year's text, without changing case: typing "201" keeps
                // "2015" and "2019" but not "2020". The result is a new list, so the baseline is
                // never changed.
                YearsFiltered = new List<WheelSizeYear>(YearsUnfiltered.Where(i => i.name.ToString().Contains(SearchText)));
                YearList = YearsFiltered;
            }
        }
    }
}
