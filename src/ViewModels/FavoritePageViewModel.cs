/*
 * Lists the user's saved favorite vehicles and, when one is picked, looks up its wheel data from
 * the remote API at EndPoints.BaseUrl to find the favorite's saved tire. OnNavigatedTo loads the
 * list from the local favorite table. Selecting an item, or running the command, calls
 * SearchFavorite. That method fetches the vehicle by its stored slugs, turns each wheel of the
 * first returned vehicle into a display entry in TireList, and matches the entry text against the
 * saved tire. On a match it copies the choice into App's static fields and navigates to
 * VehicleInfoPage with that entry. IsEnable keeps searches from overlapping.
 */
using VeldaRa.Model;
using VeldaRa.Resources;
using VeldaRa.Service;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Refit;
using XF.Material.Forms.UI.Dialogs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VeldaRa.ViewModels
{
    public class FavoritePageViewModel : ViewModelBase
    {
        public DelegateCommand FavoriteSelectedCommand { get; private set; }

        INavigationService _navigationService;
        IPageDialogService _pageDialogService;


        /// <summary>
        /// Favorites read from the local table each time this page is navigated to.
        /// </summary>
        private List<Favorite> _listFavorite;
        public List<Favorite> ListFavorite
        {
            get { return _listFavorite; }
            set { SetProperty(ref _listFavorite, value); }
        }

        private Favorite _favoriteSelected;
        public Favorite FavoriteSelected
        {
            get { return _favoriteSelected; }
            set
            {
                SetProperty(ref _favoriteSelected, value);

                // Selecting an item starts the search directly. The returned task is not awaited,
                // so the setter returns at once. Setting the selection to null does nothing beyond
                // the change notification.
                if (_favoriteSelected != null)
                {
                    SearchFavorite();
                }

            }
        }

        /// <summary>
        /// Raw API result. Only its first vehicle is used when TireList is built.
        /// </summary>
        private List<WheelSizeVehicle> _wheelSizeVehicleFavorite;
        public List<WheelSizeVehicle> WheelSizeVehicleFavorite
        {
            get { return _wheelSizeVehicleFavorite; }
            set { SetProperty(ref _wheelSizeVehicleFavorite, value); }
        }

        /// <summary>
        /// Display entries built from the API result. Each search empties this list and refills it
        /// in place, with one entry per usable wheel.
        /// </summary>
        private List<WheelSizeVehicle> _tireList = new List<WheelSizeVehicle>();
        public List<WheelSizeVehicle> TireList
        {
            get { return _tireList; }
            set { SetProperty(ref _tireList, value); }
        }

        private bool _isEnable = true;
        public bool IsEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value); }
        }


        public FavoritePageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {

            _navigationService = navigationService;

            _pageDialogService = dialogService;

            // Runs the same search as the selection setter. If both fire, the second call finds
            // IsEnable already false and returns.
            FavoriteSelectedCommand = new DelegateCommand(async () => await SearchFavorite());

        }

        /// <summary>
        /// Because this override is async void, callers cannot await it. The list is read while a
        /// loading dialog is shown, and the dialog closes when the using block ends.
        /// </summary>
        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            var _favoriteTable = new Data.FavoriteTable();


            using (await MaterialDialog.Instance.LoadingDialogAsync(message: AppResources.lbLoading, configuration: App.Current.LoadingConfiguration()))
            {
                ListFavorite = _favoriteTable.GetFavoriteList();
            }

        }

        async Task SearchFavorite()
        {

            // Busy guard. The failure returns below restore IsEnable, as does the end of the
            // method.
            if (!IsEnable) { return; }
            IsEnable = false;

            if (!App.Current.CheckConnection()) { await _pageDialogService.DisplayAlertAsync("Network", AppResources.lbWifiConnection, "Ok"); IsEnable = true; return; }

            // Each early return inside this using block disposes the loading dialog, which closes
            // it before the method exits.
            using (await MaterialDialog.Instance.LoadingDialogAsync(message: AppResources.lbLoading, configuration: App.Current.LoadingConfiguration()))
            {
                var _favoriteTable = new Data.FavoriteTable();
                // Looks up the slug rows for the selected favorite's make, year (as text), model,
                // engine and tire. Only the first row is used, both for the request and for the
                // App fields set later.
                var _listFavoriteSlug = _favoriteTable.GetFavoriteListSlug(FavoriteSelected.fav_Make, FavoriteSelected.fav_Year.ToString(), FavoriteSelected.fav_Model, FavoriteSelected.fav_Engine, FavoriteSelected.fav_Tire);

                var RestApi = RestService.For<Service.IRestApi>(EndPoints.BaseUrl);

                try
                {
                    // Any failure of the request, whatever its kind, ends in the same
                    // connection-failed alert.
                    WheelSizeVehicleFavorite = await RestApi.GetAllVehicle(EndPoints.Key, _listFavoriteSlug[0].fav_MakeSlug, _listFavoriteSlug[0].fav_ModelSlug, _listFavoriteSlug[0].fav_YearSlug.ToString(), _listFavoriteSlug[0].fav_EngineSlug);
                }
                catch (Exception)
                {
                    await _pageDialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, "Server API connection failed. Please, try again later !", "OK");
                    IsEnable = true;
                    return;
                }

                // The list is emptied and refilled in place rather than replaced, so the same List
                // instance is kept across searches.
                TireList.Clear();

                // The Count > 0 test makes an empty API result produce no entries, and the tire
                // match below then fails. Only the first vehicle's wheels are walked. A wheel
                // whose front tire is empty matches neither branch and is skipped, so the ID
                // values, which are wheel indexes, can have gaps.
                for (int i = 0; WheelSizeVehicleFavorite.Count > 0 && i <= WheelSizeVehicleFavorite[0].wheels.Count - 1; i++)
                {
                    WheelSizeVehicle _TempWheelSizeVehicleFavorite = new WheelSizeVehicle();
                    // Single-axle case: front tire only. listTire and listTireF get the same text,
                    // while LabelF, LabelR and listTireR stay empty. For front tire 205/55R16 with
                    // load index 91 and speed index V, a winter runflat wheel gives "205/55R16 91
                    // V (Winter OEM RFT)". A winter wheel alone ends with "(Winter)", and a
                    // runflat wheel alone ends with "(OEM RFT)".
                    if (WheelSizeVehicleFavorite[0].wheels[i].front.tire != "" && WheelSizeVehicleFavorite[0].wheels[i].rear.tire == "")
                    {
                        _TempWheelSizeVehicleFavorite.LabelF = "";
                        _TempWheelSizeVehicleFavorite.LabelR = "";

                        _TempWheelSizeVehicleFavorite.listTire = WheelSizeVehicleFavorite[0].wheels[i].front.tire + " " + WheelSizeVehicleFavorite[0].wheels[i].front.load_index + " " + WheelSizeVehicleFavorite[0].wheels[i].front.speed_index;
                        _TempWheelSizeVehicleFavorite.listTireF = WheelSizeVehicleFavorite[0].wheels[i].front.tire + " " + WheelSizeVehicleFavorite[0].wheels[i].front.load_index + " " + WheelSizeVehicleFavorite[0].wheels[i].front.speed_index;
                        _TempWheelSizeVehicleFavorite.listTireR = "";

                        if (WheelSizeVehicleFavorite[0].wheels[i].is_recommended_for_winter == true)
                        {
                            _TempWheelSizeVehicleFavorite.listTire = _TempWheelSizeVehicleFavorite.listTire + " (Winter";
                            _TempWheelSizeVehicleFavorite.listTireF = _TempWheelSizeVehicleFavorite.listTireF + " (Winter";
                            if (WheelSizeVehicleFavorite[0].wheels[i].is_runflat_tires == true)
                            {
                                _TempWheelSizeVehicleFavorite.listTire = _TempWheelSizeVehicleFavorite.listTire + " OEM RFT)";
                                _TempWheelSizeVehicleFavorite.listTireF = _TempWheelSizeVehicleFavorite.listTireF + " OEM RFT)";
                            }
                            else
                            {
                                _TempWheelSizeVehicleFavorite.listTire = _TempWheelSizeVehicleFavorite.listTire + ")";
                                _TempWheelSizeVehicleFavorite.listTireF = _TempWheelSizeVehicleFavorite.listTireF + ")";
                            }

                        }
                        else if (WheelSizeVehicleFavorite[0].wheels[i].is_runflat_tires == true)
                        {
                            _TempWheelSizeVehicleFavorite.listTire = _TempWheelSizeVehicleFavorite.listTire + " (OEM RFT)";
                            _TempWheelSizeVehicleFavorite.listTireF = _TempWheelSizeVehicleFavorite.listTireF + " (OEM RFT)";
                        }
                        _TempWheelSizeVehicleFavorite.body = WheelSizeVehicleFavorite[0].body;
                        _TempWheelSizeVehicleFavorite.trim = WheelSizeVehicleFavorite[0].trim;
                        _TempWheelSizeVehicleFavorite.market = WheelSizeVehicleFavorite[0].market;
                        _TempWheelSizeVehicleFavorite.stud_holes = WheelSizeVehicleFavorite[0].stud_holes;
                        _TempWheelSizeVehicleFavorite.pcd = WheelSizeVehicleFavorite[0].pcd;
                        // The temporary's wheels list receives just this one wheel. That list is
                        // then handed by reference to the new entry, so each entry carries only
                        // its own wheel.
                        _TempWheelSizeVehicleFavorite.wheels.Add(WheelSizeVehicleFavorite[0].wheels[i]);
                        _TempWheelSizeVehicleFavorite.bolt_pattern = WheelSizeVehicleFavorite[0].bolt_pattern;
                        _TempWheelSizeVehicleFavorite.centre_bore = WheelSizeVehicleFavorite[0].centre_bore;
                        _TempWheelSizeVehicleFavorite.engine_code = WheelSizeVehicleFavorite[0].engine_code;

                        _TempWheelSizeVehicleFavorite.engine_type = WheelSizeVehicleFavorite[0].engine_type;
                        _TempWheelSizeVehicleFavorite.lock_text = WheelSizeVehicleFavorite[0].lock_text;
                        _TempWheelSizeVehicleFavorite.lock_type = WheelSizeVehicleFavorite[0].lock_type;
                        _TempWheelSizeVehicleFavorite.slug = WheelSizeVehicleFavorite[0].slug;
                        _TempWheelSizeVehicleFavorite.torque = WheelSizeVehicleFavorite[0].torque;

                        // A fresh WheelSizeVehicle is filled from the temporary, with ID set to
                        // the wheel index i.
                        TireList.Add(new WheelSizeVehicle()
                        {
                            ID = i,
                            listTire = _TempWheelSizeVehicleFavorite.listTire,
                            listTireF = _TempWheelSizeVehicleFavorite.listTireF,
                            listTireR = _TempWheelSizeVehicleFavorite.listTireR,
                            LabelF = _TempWheelSizeVehicleFavorite.LabelF,
                            LabelR = _TempWheelSizeVehicleFavorite.LabelR,
                            body = _TempWheelSizeVehicleFavorite.body,
                            trim = _TempWheelSizeVehicleFavorite.trim,
                            market = _TempWheelSizeVehicleFavorite.market,
                            stud_holes = _TempWheelSizeVehicleFavorite.stud_holes,
                            pcd = _TempWheelSizeVehicleFavorite.pcd,
                            wheels = _TempWheelSizeVehicleFavorite.wheels,
                            bolt_pattern = _TempWheelSizeVehicleFavorite.bolt_pattern,
                            centre_bore = _TempWheelSizeVehicleFavorite.centre_bore,
                            engine_code = _TempWheelSizeVehicleFavorite.engine_code,
                            engine_type = _TempWheelSizeVehicleFavorite.engine_type,
                            lock_text = _TempWheelSizeVehicleFavorite.lock_text,
                            lock_type = _TempWheelSizeVehicleFavorite.lock_type,
                            slug = _TempWheelSizeVehicleFavorite.slug,
                            torque = _TempWheelSizeVehicleFavorite.torque,

                        });



                    }
                    else if (WheelSizeVehicleFavorite[0].wheels[i].front.tire != "" && WheelSizeVehicleFavorite[0].wheels[i].rear.tire != "")
                    {

                        // Staggered case: front and rear tires both set. listTire joins both axles
                        // behind the localized front and rear labels, for example label F,
                        // "225/40R18 92 Y", label R, "255/35R18 94 Y" on one line. Unlike the
                        // single-axle case, the winter and runflat suffix goes on listTire and
                        // listTireR but not on listTireF.
                        _TempWheelSizeVehicleFavorite.listTire = AppResources.lbEixoF + " " + WheelSizeVehicleFavorite[0].wheels[i].front.tire + " " + WheelSizeVehicleFavorite[0].wheels[i].front.load_index + " " + WheelSizeVehicleFavorite[0].wheels[i].front.speed_index + " " + AppResources.lbEixoR + " " + WheelSizeVehicleFavorite[0].wheels[i].rear.tire + " " + WheelSizeVehicleFavorite[0].wheels[i].rear.load_index + " " + WheelSizeVehicleFavorite[0].wheels[i].rear.speed_index;
                        _TempWheelSizeVehicleFavorite.LabelF = AppResources.lbEixoF + " ";
                        _TempWheelSizeVehicleFavorite.LabelR = " " + AppResources.lbEixoR + " ";

                        _TempWheelSizeVehicleFavorite.listTireF = WheelSizeVehicleFavorite[0].wheels[i].front.tire + " " + WheelSizeVehicleFavorite[0].wheels[i].front.load_index + " " + WheelSizeVehicleFavorite[0].wheels[i].front.speed_index;
                        _TempWheelSizeVehicleFavorite.listTireR = WheelSizeVehicleFavorite[0].wheels[i].rear.tire + " " + WheelSizeVehicleFavorite[0].wheels[i].rear.load_index + " " + WheelSizeVehicleFavorite[0].wheels[i].rear.speed_index;

                        if (WheelSizeVehicleFavorite[0].wheels[i].is_recommended_for_winter == true)
                        {
                            _TempWheelSizeVehicleFavorite.listTire = _TempWheelSizeVehicleFavorite.listTire + " (Winter";
                            _TempWheelSizeVehicleFavorite.listTireR = _TempWheelSizeVehicleFavorite.listTireR + " (Winter";
                            if (WheelSizeVehicleFavorite[0].wheels[i].is_runflat_tires == true)
                            {
                                _TempWheelSizeVehicleFavorite.listTire = _TempWheelSizeVehicleFavorite.listTire + " OEM RFT)";
                                _TempWheelSizeVehicleFavorite.listTireR = _TempWheelSizeVehicleFavorite.listTireR + " OEM RFT)";
                            }
                            else
                            {
                                _TempWheelSizeVehicleFavorite.listTire = _TempWheelSizeVehicleFavorite.listTire + ")";
                                _TempWheelSizeVehicleFavorite.listTireR = _TempWheelSizeVehicleFavorite.listTireR + ")";
                            }

                        }
                        else if (WheelSizeVehicleFavorite[0].wheels[i].is_runflat_tires == true)
                        {
                            _TempWheelSizeVehicleFavorite.listTire = _TempWheelSizeVehicleFavorite.listTire + " (OEM RFT)";
                            _TempWheelSizeVehicleFavorite.listTireR = _TempWheelSizeVehicleFavorite.listTireR + " (OEM RFT)";
                        }

                        _TempWheelSizeVehicleFavorite.body = WheelSizeVehicleFavorite[0].body;
                        _TempWheelSizeVehicleFavorite.trim = WheelSizeVehicleFavorite[0].trim;
                        _TempWheelSizeVehicleFavorite.market = WheelSizeVehicleFavorite[0].market;
                        _TempWheelSizeVehicleFavorite.stud_holes = WheelSizeVehicleFavorite[0].stud_holes;
                        _TempWheelSizeVehicleFavorite.pcd = WheelSizeVehicleFavorite[0].pcd;
                        _TempWheelSizeVehicleFavorite.wheels.Add(WheelSizeVehicleFavorite[0].wheels[i]);
                        _TempWheelSizeVehicleFavorite.bolt_pattern = WheelSizeVehicleFavorite[0].bolt_pattern;
                        _TempWheelSizeVehicleFavorite.centre_bore = WheelSizeVehicleFavorite[0].centre_bore;
                        _TempWheelSizeVehicleFavorite.engine_code = WheelSizeVehicleFavorite[0].engine_code;


                        _TempWheelSizeVehicleFavorite.engine_type = WheelSizeVehicleFavorite[0].engine_type;
                        _TempWheelSizeVehicleFavorite.lock_text = WheelSizeVehicleFavorite[0].lock_text;
                        _TempWheelSizeVehicleFavorite.lock_type = WheelSizeVehicleFavorite[0].lock_type;
                        _TempWheelSizeVehicleFavorite.slug = WheelSizeVehicleFavorite[0].slug;
                        _TempWheelSizeVehicleFavorite.torque = WheelSizeVehicleFavorite[0].torque;

                        TireList.Add(new WheelSizeVehicle()
                        {
                            ID = i,
                            listTire = _TempWheelSizeVehicleFavorite.listTire,
                            listTireF = _TempWheelSizeVehicleFavorite.listTireF,
                            listTireR = _TempWheelSizeVehicleFavorite.listTireR,
                            LabelF = _TempWheelSizeVehicleFavorite.LabelF,
                            LabelR = _TempWheelSizeVehicleFavorite.LabelR,
                            body = _TempWheelSizeVehicleFavorite.body,
                            trim = _TempWheelSizeVehicleFavorite.trim,
                            market = _TempWheelSizeVehicleFavorite.market,
                            stud_holes = _TempWheelSizeVehicleFavorite.stud_holes,
                            pcd = _TempWheelSizeVehicleFavorite.pcd,
                            wheels = _TempWheelSizeVehicleFavorite.wheels,
                            bolt_pattern = _TempWheelSizeVehicleFavorite.bolt_pattern,
                            centre_bore = _TempWheelSizeVehicleFavorite.centre_bore,
                            engine_code = _TempWheelSizeVehicleFavorite.engine_code,
                            engine_type = _TempWheelSizeVehicleFavorite.engine_type,
                            lock_text = _TempWheelSizeVehicleFavorite.lock_text,
                            lock_type = _TempWheelSizeVehicleFavorite.lock_type,
                            slug = _TempWheelSizeVehicleFavorite.slug,
                            torque = _TempWheelSizeVehicleFavorite.torque,
                        });
                    }
                }

                // The saved tire text must equal an entry's listTire ignoring case, suffixes
                // included. A favorite saved as "205/55R16 91 V (Winter)" therefore matches only a
                // wheel that is still flagged for winter and not runflat.
                var _TempTire = TireList.Find(x => x.listTire.ToLower() == FavoriteSelected.fav_Tire.ToLower());
                if (_TempTire == null)
                {
                    await _pageDialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, FavoriteSelected.fav_Tire + " " + AppResources.lbWasNotFound, "OK");
                    IsEnable = true;
                    return;
                }

                // Publishes the chosen vehicle through App's static fields for the pages that
                // follow. Names come from the favorite, slugs from the first slug row, and market
                // and tire from the matched entry.
                App.Make = FavoriteSelected.fav_Make;
                App.Year = FavoriteSelected.fav_Year;
                App.Model = FavoriteSelected.fav_Model;
                App.Engine = FavoriteSelected.fav_Engine;
                // Both spellings of "domestic" are removed but the spaces around them are kept, so
                // a market name "Domestic market" becomes " market".
                App.Market = _TempTire.market.name.Replace("domestic", "").Replace("Domestic", "");
                // The tire text is stored in upper case, so a suffix reads, for example, "(WINTER
                // OEM RFT)".
                App.Tire = _TempTire.listTire.ToUpper();
                App.MakeSlug = _listFavoriteSlug[0].fav_MakeSlug;
                App.YearSlug = _listFavoriteSlug[0].fav_YearSlug;
                App.ModelSlug = _listFavoriteSlug[0].fav_ModelSlug;
                App.EngineSlug = _listFavoriteSlug[0].fav_EngineSlug;
                App.TireSlug = _listFavoriteSlug[0].fav_TireSlug;


                var parameters = new NavigationParameters();
                // The matched entry travels as the "vehicle" parameter and carries the shared
                // vehicle fields plus its single wheel.
                parameters.Add("vehicle", _TempTire);

                await _navigationService.NavigateAsync("VehicleInfoPage", parameters);
            }

            // Reached only on the normal path, after navigation is awaited; the earlier returns
            // set IsEnable themselves.
            IsEnable = true;
        }
    }
}
