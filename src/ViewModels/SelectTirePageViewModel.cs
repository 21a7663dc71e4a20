/*
 * Builds the list of tire options for the make, model, year and engine chosen on earlier pages,
 * read from App's static slugs, and lets the user search it and pick one. On the first visit
 * OnNavigatedTo fetches the vehicle data, then turns each wheel set of the first returned vehicle
 * into one WheelSizeVehicle row with a display label. Rows for single-size fitments and for
 * different front and rear sizes are formatted differently. The sorted rows become both
 * TireInformation and the baseline that PerformSearch filters. Selecting a row checks the
 * connection, records the tire in App and opens VehicleInfoPage with the row passed as the
 * "vehicle" parameter.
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
    public class SelectTirePageViewModel : ViewModelBase
    {
        IPageDialogService _dialogService;
        /// <summary>
        /// Latest search result, rebuilt on every non-blank search.
        /// </summary>
        List<WheelSizeVehicle> ListTireFiltered;
        /// <summary>
        /// Sorted baseline of all rows. It stays null until a load completes, and that null is what
        /// makes OnNavigatedTo fetch.
        /// </summary>
        List<WheelSizeVehicle> ListTireUnfiltered;
        string _searchText;
        public DelegateCommand SearchCommand { get; private set; }
        public SelectTirePageViewModel(INavigationService navigationService, IPageDialogService dialogService):
        base(navigationService)
        {
            Title = AppResources.lbSelectTire;
            _dialogService = dialogService;
            SearchCommand = new DelegateCommand(PerformSearch);
            if (Xamarin.Forms.Device.Idiom == TargetIdiom.Tablet)
                FontSize = 18;
            else
                FontSize = 18;
        }
        double _fontSize = 13;
        string _labelR = "";
        string _labelF = "";
        /// <summary>
        /// Busy flag: false while a selection is being handled, so further selections are ignored
        /// until navigation ends or the connection check fails.
        /// </summary>
        bool _isEnable = true;
        WheelSizeVehicle _tireTeste;
        List<WheelSizeVehicle> _tireInformation;
        /// <summary>
        /// Starts empty; OnNavigatedTo appends one row per usable wheel set to it.
        /// </summary>
        List<WheelSizeVehicle> _tireList = new List<WheelSizeVehicle>();
        WheelSizeVehicle _tireSelect;
        public double FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                SetProperty(ref _fontSize, value);
            }
        }
        public string LabelR
        {
            get
            {
                return _labelR;
            }
            set
            {
                SetProperty(ref _labelR, value);
            }
        }
        public string LabelF
        {
            get
            {
                return _labelF;
            }
            set
            {
                SetProperty(ref _labelF, value);
            }
        }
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
        public WheelSizeVehicle TireTeste
        {
            get
            {
                return _tireTeste;
            }
            set
            {
                SetProperty(ref _tireTeste, value);
            }
        }
        public List<WheelSizeVehicle> TireInformation
        {
            get
            {
                return _tireInformation;

            }
            set
            {
                SetProperty(ref _tireInformation, value);

            }
        }
        public List<WheelSizeVehicle> TireList
        {
            get
            {
                return _tireList;

            }
            set
            {
                SetProperty(ref _tireList, value);

            }
        }
        public WheelSizeVehicle TireSelect
        {
            get
            {
                return _tireSelect;
            }
            set
            {
                SetProperty(ref _tireSelect, value);
                // Null clears the selection without navigating. Any non-null value starts
                // SelectedVehicle, even if it equals the current value.
                if (value != null)
                {
                    SelectedVehicle();
                }
            }

        }
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // Clearing on leave means the page shows no selection when the user comes back.
            TireSelect = null;
        }
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Fetches and builds rows only once per view-model instance; later visits reuse them.
            if (ListTireUnfiltered == null)
            {

                using (await MaterialDialog.Instance.LoadingDialogAsync(message: AppResources.lbLoading, configuration: App.Current.LoadingConfiguration()))
                {
                    try
                    {
                        // The year slug goes to the API as a string, and the other slugs are
                        // passed as App holds them.
                        TireInformation = await RestService.For<IRestApi>(EndPoints.BaseUrl).GetAllVehicle(EndPoints.Key, App.MakeSlug, App.ModelSlug, App.YearSlug.ToString(), App.EngineSlug);
                    }
                    catch (Exception)
                    {
                        // After any failure the user is told and sent back before any rows are
                        // built.
                        await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, "Server API connection failed. Please, try again later !", "OK");
                        await NavigationService.GoBackAsync();
                        return;
                    }
                    // Only the first vehicle in the response is used. Each of its wheel sets
                    // becomes at most one row. A wheel set whose front tire is empty matches
                    // neither branch and adds no row.
                    for (int i = 0; i <= TireInformation[0].wheels.Count - 1; i++)
                    {
                        WheelSizeVehicle tireItem = new WheelSizeVehicle();
                        // Single-size fitment: only a front tire is given, so no axle labels are
                        // shown and the rear text stays empty.
                        if (TireInformation[0].wheels[i].front.tire != "" && TireInformation[0].wheels[i].rear.tire == "")
                        {
                            tireItem.LabelF = "";
                            tireItem.LabelR = "";
                            // Label format is tire, load index and speed index separated by
                            // spaces, for example "225/45R17 94 W".
                            tireItem.listTire = TireInformation[0].wheels[i].front.tire + " " + TireInformation[0].wheels[i].front.load_index.ToString() + " " + TireInformation[0].wheels[i].front.speed_index;
                            tireItem.listTireF = TireInformation[0].wheels[i].front.tire + " " + TireInformation[0].wheels[i].front.load_index.ToString() + " " + TireInformation[0].wheels[i].front.speed_index;
                            // Suffixes: winter plus run-flat gives " (Winter OEM RFT)", winter
                            // alone gives " (Winter)", run-flat alone gives " (OEM RFT)". With
                            // both flags set the example becomes "225/45R17 94 W (Winter OEM
                            // RFT)".
                            if (TireInformation[0].wheels[i].is_recommended_for_winter)
                            {
                                tireItem.listTire += " (Winter";
                                tireItem.listTireF += " (Winter";
                                if (TireInformation[0].wheels[i].is_runflat_tires)
                                {
                                    tireItem.listTire += " OEM RFT)";
                                    tireItem.listTireF += " OEM RFT)";
                                }
                                else
                                {
                                    tireItem.listTire += ")";
                                    tireItem.listTireF += ")";
                                }


                            }
                            else if (TireInformation[0].wheels[i].is_runflat_tires)
                            {
                                tireItem.listTire += " (OEM RFT)";
                                tireItem.listTireF += " (OEM RFT)";
                            }
                            tireItem.listTireR = "";
                            // Vehicle-wide data is copied from the first vehicle into every row;
                            // only the wheel set differs.
                            tireItem.body = TireInformation[0].body;
                            tireItem.trim = TireInformation[0].trim;
                            tireItem.stud_holes = TireInformation[0].stud_holes;
                            tireItem.pcd = TireInformation[0].pcd;
                            // tireItem is new on each pass, so its wheels list holds just wheel
                            // set i.
                            tireItem.wheels.Add(TireInformation[0].wheels[i]);
                            tireItem.bolt_pattern = TireInformation[0].bolt_pattern;
                            tireItem.centre_bore = TireInformation[0].centre_bore;
                            tireItem.engine_code = TireInformation[0].engine_code;
                            tireItem.engine_type = TireInformation[0].engine_type;
                            tireItem.lock_text = TireInformation[0].lock_text;
                            tireItem.lock_type = TireInformation[0].lock_type;
                            tireItem.slug = TireInformation[0].slug;
                            tireItem.torque = TireInformation[0].torque;
                            // ID keeps the wheel set's position in the API response, and it stays
                            // with the row after sorting. The row takes tireItem's wheels list.
                            TireList.Add(new WheelSizeVehicle
                            {
                                ID = i,
                                listTire = tireItem.listTire,
                                listTireF = tireItem.listTireF,
                                listTireR = tireItem.listTireR,
                                LabelF = tireItem.LabelF,
                                LabelR = tireItem.LabelR,
                                body = tireItem.body,
                                trim = tireItem.trim,
                                stud_holes = tireItem.stud_holes,
                                pcd = tireItem.pcd,
                                wheels = tireItem.wheels,
                                bolt_pattern = tireItem.bolt_pattern,
                                centre_bore = tireItem.centre_bore,
                                engine_code = tireItem.engine_code,
                                engine_type = tireItem.engine_type,
                                lock_text = tireItem.lock_text,
                                lock_type = tireItem.lock_type,
                                slug = tireItem.slug,
                                torque = tireItem.torque
                            }) ;
                        }
                        else if(TireInformation[0].wheels[i].front.tire != "" && TireInformation[0].wheels[i].rear.tire != "")
                        {
                            // Front and rear sizes differ: listTire holds both axles with their
                            // resource labels, while listTireF and listTireR hold each axle's text
                            // without labels, for use with LabelF and LabelR.
                            tireItem.listTire = AppResources.lbEixoF + " " + TireInformation[0].wheels[i].front.tire + " " + TireInformation[0].wheels[i].front.load_index.ToString() + " " + TireInformation[0].wheels[i].front.speed_index + " " + AppResources.lbEixoR + " " + TireInformation[0].wheels[i].rear.tire + " " + TireInformation[0].wheels[i].rear.load_index.ToString() + " " + TireInformation[0].wheels[i].rear.speed_index;
                            tireItem.LabelF = AppResources.lbEixoF+" ";
                            tireItem.LabelR = " " + AppResources.lbEixoR + " ";
                            tireItem.listTireF = TireInformation[0].wheels[i].front.tire +" "+ TireInformation[0].wheels[i].front.load_index.ToString() + " " + TireInformation[0].wheels[i].front.speed_index;
                            tireItem.listTireR = TireInformation[0].wheels[i].rear.tire +" "+ TireInformation[0].wheels[i].rear.load_index.ToString()+" "+ TireInformation[0].wheels[i].rear.speed_index;
                            // Here the winter and run-flat suffixes go on listTire and listTireR
                            // only, so they show after the rear size; listTireF gets none.
                            if (TireInformation[0].wheels[i].is_recommended_for_winter)
                            {
                                tireItem.listTire += " (Winter";
                                tireItem.listTireR += " (Winter";
                                if (TireInformation[0].wheels[i].is_runflat_tires)
                                {
                                    tireItem.listTire += " OEM RFT)";
                                    tireItem.listTireR += " OEM RFT)";
                                }
                                else
                                {
                                    tireItem.listTire += ")";
                                    tireItem.listTireR += ")";
                                }


                            }
                            else if (TireInformation[0].wheels[i].is_runflat_tires)
                            {
                                tireItem.listTire += " (OEM RFT)";
                                tireItem.listTireR += " (OEM RFT)";
                            }
                            tireItem.body = TireInformation[0].body;
                            tireItem.trim = TireInformation[0].trim;
                            tireItem.stud_holes = TireInformation[0].stud_holes;
                            tireItem.pcd = TireInformation[0].pcd;
                            // As above, this row's wheels list holds only wheel set i.
                            tireItem.wheels.Add(TireInformation[0].wheels[i]);
                            tireItem.bolt_pattern = TireInformation[0].bolt_pattern;
                            tireItem.centre_bore = TireInformation[0].centre_bore;
                            tireItem.engine_code = TireInformation[0].engine_code;
                            tireItem.engine_type = TireInformation[0].engine_type;
                            tireItem.lock_text = TireInformation[0].lock_text;
                            tireItem.lock_type = TireInformation[0].lock_type;
                            tireItem.slug = TireInformation[0].slug;
                            tireItem.torque = TireInformation[0].torque;
                            TireList.Add(new WheelSizeVehicle
                            {
                                ID = i,
                                listTire = tireItem.listTire,
                                listTireF = tireItem.listTireF,
                                listTireR = tireItem.listTireR,
                                LabelF = tireItem.LabelF,
                                LabelR = tireItem.LabelR,
                                body = tireItem.body,
                                trim = tireItem.trim,
                                stud_holes = tireItem.stud_holes,
                                pcd = tireItem.pcd,
                                wheels = tireItem.wheels,
                                bolt_pattern = tireItem.bolt_pattern,
                                centre_bore = tireItem.centre_bore,
                                engine_code = tireItem.engine_code,
                                engine_type = tireItem.engine_type,
                                lock_text = tireItem.lock_text,
                                lock_type = tireItem.lock_type,
                                slug = tireItem.slug,
                                torque = tireItem.torque
                            });
                        }
                    }
                }
                // Rows are sorted by their full label. TireInformation and the baseline each get a
                // separate sorted list, so filtering one never changes the other.
                TireInformation = TireList.OrderBy(x => x.listTire).ToList();
                ListTireUnfiltered = TireList.OrderBy(x => x.listTire).ToList();
                // Clears any selection so nothing navigates until the user picks a row.
                TireSelect = null;
            }
        }
        async void SelectedVehicle()
        {
            // Re-entry guard: a second selection made while this one runs returns at once.
            if(!IsEnable)
                return;
            IsEnable = false;
            // If there is no connection, HasInternet has already cleared the selection and
            // restored IsEnable, so this only stops.
            if (!await HasInternet())
                return;
            // The slug was copied from the vehicle, so every row of this list stores the same
            // value here. The tire label is stored in upper case.
            App.TireSlug= TireSelect.slug;
            App.Tire = TireSelect.listTire.ToUpper();
            var NavigationParams = new NavigationParameters();
            // The whole selected row, including its single wheel set, goes to the next page under
            // the key "vehicle".
            NavigationParams.Add("vehicle", TireSelect);
            await NavigationService.NavigateAsync("VehicleInfoPage", NavigationParams);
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
                TireSelect = null;
                IsEnable = true;
                return false;
            }
        }
        public void PerformSearch()
        {
            // Blank or whitespace-only text restores the full sorted list to both bound lists.
            if (string.IsNullOrWhiteSpace(_searchText))
            {
                TireList = ListTireUnfiltered;
                TireInformation = ListTireUnfiltered;
                return;
            }

            // Case-insensitive substring match on the full label: "winter" keeps every row whose
            // label ends in "(Winter)" or "(Winter OEM RFT)". Both bound lists get the same new
            // filtered list.
            ListTireFiltered = new List<WheelSizeVehicle>(ListTireUnfiltered.Where(i => i.listTire.ToLower().Contains(_searchText.ToLower())));
            TireInformation = ListTireFiltered;
            TireList = ListTireFiltered;
        }

    }
}
