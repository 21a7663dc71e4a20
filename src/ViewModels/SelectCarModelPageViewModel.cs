/*
 * Loads the models for the make and year held on App from the REST API, sorts them by name and
 * exposes them as a bindable list that a search box narrows by a case-insensitive substring match
 * on name. ListModelUnfiltered is the master copy, and ModelList is switched between it and a
 * filtered copy. Picking an item sets ModelSelect, whose setter runs SelectModel: it blocks repeat
 * taps with IsEnable, checks connectivity, stores the choice on App and navigates to the engine
 * page.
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
    public class SelectCarModelPageViewModel : ViewModelBase
    {
        IPageDialogService _dialogService;

        List<WheelSizeModel> ListModelFiltered;
        /// <summary>
        /// Holds the sorted API result that every search filters from; it stays null until a fetch
        /// succeeds.
        /// </summary>
        List<WheelSizeModel> ListModelUnfiltered;
        string _searchText;
        public DelegateCommand SearchCommand { get; private set; }
        public SelectCarModelPageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
            Title = AppResources.lbSelectCarModel;
            _dialogService = dialogService;
            SearchCommand = new DelegateCommand(PerformSearch);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // SetProperty ignores an equal value, so without this reset, picking the same model
            // again after coming back would not fire SelectModel.
            ModelSelect = null;
        }
        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Fetch only on the first visit; returning from the engine page keeps the loaded list
            // and current filter.
            if (ListModelUnfiltered == null)
            {
                using (await MaterialDialog.Instance.LoadingDialogAsync(AppResources.lbLoading, App.Current.LoadingConfiguration()))
                {
                    try
                    {
                        ModelList = await RestService.For<IRestApi>(EndPoints.BaseUrl).GetAllModel(EndPoints.Key, App.MakeSlug, App.YearSlug.ToString());
                    }
                    catch (Exception)
                    {
                        // On any failure the page is popped before ListModelUnfiltered is set, so
                        // the next visit tries the fetch again.
                        await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, "Server API connection failed. Please, try again later !", "OK");
                        await NavigationService.GoBackAsync();
                        return;
                    }
                    // Ascending by name, e.g. "X5", "A4", "Q7" become "A4", "Q7", "X5".
                    ModelList = ModelList.OrderBy(x => x.name).ToList();
                    ListModelUnfiltered = ModelList;
                    ModelSelect = null;
                }
            }
        }
        async Task GetAllModelsByMakeYear()
        {
            using (await MaterialDialog.Instance.LoadingDialogAsync(AppResources.lbLoading, App.Current.LoadingConfiguration()))
            {
                ModelList = await RestService.For<IRestApi>(EndPoints.BaseUrl).GetAllModel(EndPoints.Key, App.MakeSlug, App.YearSlug.ToString());
                ListModelUnfiltered = ModelList;
                ModelSelect = null;
            }
        }
        private bool _isEnable = true;
        public bool IsEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value); }
        }
        private async void SelectModel()
        {
            // Ignores further selections while one is being processed, until IsEnable is set back
            // to true.
            if (!IsEnable)
            {
                return;
            }
            IsEnable = false;
            // HasInternet itself clears the selection and re-enables on failure, so just stop
            // here.
            if (!await HasInternet())
            {
                return;
            }

            // The engine page reads App.ModelSlug for its API query.
            App.ModelSlug = ModelSelect.slug;
            App.Model = ModelSelect.name;
            await NavigationService.NavigateAsync("SelectEnginePage");
            IsEnable = true;            
        }
        async Task<bool> HasInternet()
        {
            if (App.Current.CheckConnection())
            {
                return true;
            }
            await _dialogService.DisplayAlertAsync("Network", AppResources.lbWifiConnection, "Ok");
            // Passing null does not trigger SelectModel in the setter, so this only clears the
            // highlighted item.
            ModelSelect = null;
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
            if (string.IsNullOrWhiteSpace(_searchText))
            {
                ModelList = ListModelUnfiltered;
                return;
            }
            // Both sides are lowercased, so "a4" matches "A4 Allroad".
            ListModelFiltered = new List<WheelSizeModel>(ListModelUnfiltered.Where(i => i.name.ToLower().Contains(_searchText.ToLower())));
            ModelList = ListModelFiltered;
        }
        private List<WheelSizeModel> _modelList;
        public List<WheelSizeModel> ModelList
        {
            get { return _modelList; }
            set { SetProperty(ref _modelList, value); }
        }
        private WheelSizeModel _modelSelect;
        public WheelSizeModel ModelSelect
        {
            get { return _modelSelect; }
            set
            {
                SetProperty(ref _modelSelect, value);
                if (value != null)
                {
                    // SelectModel is async void, so the setter returns before navigation finishes.
                    SelectModel();
                }
            }
        }
    }
}
