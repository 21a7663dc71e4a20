/*
 * Loads the engine and trim options for the make, model and year held on App from the REST API,
 * sorts them by market name then trim, and exposes them as a bindable list that a search box
 * narrows by a case-insensitive substring match on trim only. ListEngineUnfiltered is the master
 * copy, and EngineList switches between it and a filtered copy. Setting EngineSelect to an item
 * runs SelectedEngine, which blocks repeat taps with IsEnable, checks connectivity, writes the
 * engine slug, a display label and the market name to App, and navigates to the tire page.
 */
using System;
using Prism.Services;
using VeldaRa.Model;
using Prism.Navigation;
using System.Threading.Tasks;
using System.Collections.Generic;
using VeldaRa.Service;
using Prism.Commands;
using VeldaRa.Resources;
using Refit;
using XF.Material.Forms.UI.Dialogs;
using System.Linq;
using Xamarin.Essentials;

namespace VeldaRa.ViewModels
{
    public class SelectEnginePageViewModel : ViewModelBase
    {
        IPageDialogService _dialogService;

        List<WheelSizeEngine> ListEngineFiltered;
        /// <summary>
        /// Holds the sorted API result that searches filter from; it stays null until a fetch
        /// succeeds.
        /// </summary>
        List<WheelSizeEngine> ListEngineUnfiltered;
        string _searchText;
        public DelegateCommand SearchCommand { get; private set; }
        public SelectEnginePageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
            Title = AppResources.lbSelectEngine;
            _dialogService = dialogService;
            SearchCommand = new DelegateCommand(PerformSearch);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // SetProperty ignores an equal value, so the same engine could not be picked again
            // after returning unless the selection is cleared here.
            EngineSelect = null;
        }
        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Fetch only on the first visit; returning from the tire page keeps the list and the
            // filter.
            if (ListEngineUnfiltered == null)
            {
                using (await MaterialDialog.Instance.LoadingDialogAsync(AppResources.lbLoading, App.Current.LoadingConfiguration()))
                {
                    try
                    {
                        // App.ModelSlug comes from the model page's selection.
                        EngineList = await RestService.For<IRestApi>(EndPoints.BaseUrl).GetAllEngine(EndPoints.Key, App.MakeSlug, App.ModelSlug, App.YearSlug.ToString());
                    }
                    catch (Exception)
                    {
                        // The page is popped before ListEngineUnfiltered is set, so the next visit
                        // tries again.
                        await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, "Server API connection failed. Please, try again later !", "OK");
                        await NavigationService.GoBackAsync();
                        return;
                    }
                    // Groups engines by market, with trims in ascending order within each market.
                    EngineList = EngineList
                                        .OrderBy(x => x.market.name)
                                        .ThenBy(n => n.trim)
                                        .ToList();
                    ListEngineUnfiltered = EngineList;
                    EngineSelect = null;
                }
            }
        }

        async Task GetAllEngineTrim()
        {
            using (await MaterialDialog.Instance.LoadingDialogAsync(AppResources.lbLoading, App.Current.LoadingConfiguration()))
            {
                EngineList = await RestService.For<IRestApi>(EndPoints.BaseUrl).GetAllEngine(EndPoints.Key, App.MakeSlug, App.ModelSlug, App.YearSlug.ToString());
                ListEngineUnfiltered = EngineList;
                EngineSelect = null;
            }
        }
        private bool _isEnable = true;
        public bool IsEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value); }
        }
        private async void SelectedEngine()
        {
            // Ignores further selections until IsEnable is restored, either after navigation or by
            // HasInternet on failure.
            if(!IsEnable)
            {
                return;
            }
            IsEnable = false;
            if (!await HasInternet())
            {
                return;
            }

            App.EngineSlug = EngineSelect.slug;
            // The label is trim and generation format name joined with no separator.
            App.Engine = EngineSelect.trim + EngineSelect.generation.formatname;
            // Both casings of the word are removed and the rest is kept as is, e.g. "Domestic
            // Europe" becomes " Europe" with its leading space.
            App.Market = EngineSelect.market.name.Replace("domestic", "").Replace("Domestic", "");
            await NavigationService.NavigateAsync("SelectTirePage");
            IsEnable = true;           
        }
        async Task<bool> HasInternet()
        {
            if (App.Current.CheckConnection())
            {
                return true;
            }
            await _dialogService.DisplayAlertAsync("Network", AppResources.lbWifiConnection, "Ok");
            // A null selection does not re-run SelectedEngine in the setter.
            EngineSelect = null;
            IsEnable = true;
            return false;
        }
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                SetProperty(ref _searchText, value);
                // Each change of the text refilters at once; SearchCommand runs the same filter.
                PerformSearch();
            }
        }
        public void PerformSearch()
        {
            // Blank or whitespace-only text restores the full sorted list.
            if (string.IsNullOrWhiteSpace(_searchText))
            {
                EngineList = ListEngineUnfiltered;
                return;
            }
            // Matches on trim only, lowercasing both sides, so "2.0" matches "2.0 TDI" but a
            // market name does not match.
            ListEngineFiltered = new List<WheelSizeEngine>(ListEngineUnfiltered.Where(i => i.trim.ToLower().Contains(_searchText.ToLower())));
            EngineList = ListEngineFiltered;
        }
        private List<WheelSizeEngine> _engineList;
        public List<WheelSizeEngine> EngineList
        {
            get { return _engineList; }
            set { SetProperty(ref _engineList, value); }
        }
        private WheelSizeEngine _engineSelect;
        public WheelSizeEngine EngineSelect
        {
            get { return _engineSelect; }
            set
            {
                SetProperty(ref _engineSelect, value);
                if (value != null)
                {
                    // SelectedEngine is async void, so the setter returns before navigation
                    // finishes.
                    SelectedEngine();
                }
            }
        }
    }
}
