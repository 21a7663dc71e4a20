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
        List<WheelSizeVehicle> ListTireFiltered;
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
        bool _isEnable = true;
        WheelSizeVehicle _tireTeste;
        List<WheelSizeVehicle> _tireInformation;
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
                if (value != null)
                {
                    SelectedVehicle();
                }
            }

        }
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            TireSelect = null;
        }
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            if (ListTireUnfiltered == null)
            {

                using (await MaterialDialog.Instance.LoadingDialogAsync(message: AppResources.lbLoading, configuration: App.Current.LoadingConfiguration()))
                {
                    try
                    {
                        TireInformation = await RestService.For<IRestApi>(EndPoints.BaseUrl).GetAllVehicle(EndPoints.Key, App.MakeSlug, App.ModelSlug, App.YearSlug.ToString(), App.EngineSlug);
                    }
                    catch (Exception)
                    {
                        await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, "Server API connection failed. Please, try again later !", "OK");
                        await NavigationService.GoBackAsync();
                        return;
                    }
                    for (int i = 0; i <= TireInformation[0].wheels.Count - 1; i++)
                    {
                        WheelSizeVehicle myNewClass = new WheelSizeVehicle();
                        if (TireInformation[0].wheels[i].front.tire != "" && TireInformation[0].wheels[i].rear.tire == "")
                        {
                            myNewClass.LabelF = "";
                            myNewClass.LabelR = "";
                            myNewClass.listTire = TireInformation[0].wheels[i].front.tire + " " + TireInformation[0].wheels[i].front.load_index.ToString() + " " + TireInformation[0].wheels[i].front.speed_index;
                            myNewClass.listTireF = TireInformation[0].wheels[i].front.tire + " " + TireInformation[0].wheels[i].front.load_index.ToString() + " " + TireInformation[0].wheels[i].front.speed_index;
                            if (TireInformation[0].wheels[i].is_recommended_for_winter)
                            {
                                myNewClass.listTire += " (Winter";
                                myNewClass.listTireF += " (Winter";
                                if (TireInformation[0].wheels[i].is_runflat_tires)
                                {
                                    myNewClass.listTire += " OEM RFT)";
                                    myNewClass.listTireF += " OEM RFT)";
                                }
                                else
                                {
                                    myNewClass.listTire += ")";
                                    myNewClass.listTireF += ")";
                                }


                            }
                            else if (TireInformation[0].wheels[i].is_runflat_tires)
                            {
                                myNewClass.listTire += " (OEM RFT)";
                                myNewClass.listTireF += " (OEM RFT)";
                            }
                            myNewClass.listTireR = "";
                            myNewClass.body = TireInformation[0].body;
                            myNewClass.trim = TireInformation[0].trim;
                            myNewClass.stud_holes = TireInformation[0].stud_holes;
                            myNewClass.pcd = TireInformation[0].pcd;
                            myNewClass.wheels.Add(TireInformation[0].wheels[i]);
                            myNewClass.bolt_pattern = TireInformation[0].bolt_pattern;
                            myNewClass.centre_bore = TireInformation[0].centre_bore;
                            myNewClass.engine_code = TireInformation[0].engine_code;
                            myNewClass.engine_type = TireInformation[0].engine_type;
                            myNewClass.lock_text = TireInformation[0].lock_text;
                            myNewClass.lock_type = TireInformation[0].lock_type;
                            myNewClass.slug = TireInformation[0].slug;
                            myNewClass.torque = TireInformation[0].torque;
                            TireList.Add(new WheelSizeVehicle
                            {
                                ID = i,
                                listTire = myNewClass.listTire,
                                listTireF = myNewClass.listTireF,
                                listTireR = myNewClass.listTireR,
                                LabelF = myNewClass.LabelF,
                                LabelR = myNewClass.LabelR,
                                body = myNewClass.body,
                                trim = myNewClass.trim,
                                stud_holes = myNewClass.stud_holes,
                                pcd = myNewClass.pcd,
                                wheels = myNewClass.wheels,
                                bolt_pattern = myNewClass.bolt_pattern,
                                centre_bore = myNewClass.centre_bore,
                                engine_code = myNewClass.engine_code,
                                engine_type = myNewClass.engine_type,
                                lock_text = myNewClass.lock_text,
                                lock_type = myNewClass.lock_type,
                                slug = myNewClass.slug,
                                torque = myNewClass.torque
                            }) ;
                        }
                        else if(TireInformation[0].wheels[i].front.tire != "" && TireInformation[0].wheels[i].rear.tire != "")
                        {
                            myNewClass.listTire = AppResources.lbEixoF + " " + TireInformation[0].wheels[i].front.tire + " " + TireInformation[0].wheels[i].front.load_index.ToString() + " " + TireInformation[0].wheels[i].front.speed_index + " " + AppResources.lbEixoR + " " + TireInformation[0].wheels[i].rear.tire + " " + TireInformation[0].wheels[i].rear.load_index.ToString() + " " + TireInformation[0].wheels[i].rear.speed_index;
                            myNewClass.LabelF = AppResources.lbEixoF+" ";
                            myNewClass.LabelR = " " + AppResources.lbEixoR + " ";
                            myNewClass.listTireF = TireInformation[0].wheels[i].front.tire +" "+ TireInformation[0].wheels[i].front.load_index.ToString() + " " + TireInformation[0].wheels[i].front.speed_index;
                            myNewClass.listTireR = TireInformation[0].wheels[i].rear.tire +" "+ TireInformation[0].wheels[i].rear.load_index.ToString()+" "+ TireInformation[0].wheels[i].rear.speed_index;
                            if (TireInformation[0].wheels[i].is_recommended_for_winter)
                            {
                                myNewClass.listTire += " (Winter";
                                myNewClass.listTireR += " (Winter";
                                if (TireInformation[0].wheels[i].is_runflat_tires)
                                {
                                    myNewClass.listTire += " OEM RFT)";
                                    myNewClass.listTireR += " OEM RFT)";
                                }
                                else
                                {
                                    myNewClass.listTire += ")";
                                    myNewClass.listTireR += ")";
                                }


                            }
                            else if (TireInformation[0].wheels[i].is_runflat_tires)
                            {
                                myNewClass.listTire += " (OEM RFT)";
                                myNewClass.listTireR += " (OEM RFT)";
                            }
                            myNewClass.body = TireInformation[0].body;
                            myNewClass.trim = TireInformation[0].trim;
                            myNewClass.stud_holes = TireInformation[0].stud_holes;
                            myNewClass.pcd = TireInformation[0].pcd;
                            myNewClass.wheels.Add(TireInformation[0].wheels[i]);
                            myNewClass.bolt_pattern = TireInformation[0].bolt_pattern;
                            myNewClass.centre_bore = TireInformation[0].centre_bore;
                            myNewClass.engine_code = TireInformation[0].engine_code;
                            myNewClass.engine_type = TireInformation[0].engine_type;
                            myNewClass.lock_text = TireInformation[0].lock_text;
                            myNewClass.lock_type = TireInformation[0].lock_type;
                            myNewClass.slug = TireInformation[0].slug;
                            myNewClass.torque = TireInformation[0].torque;
                            TireList.Add(new WheelSizeVehicle
                            {
                                ID = i,
                                listTire = myNewClass.listTire,
                                listTireF = myNewClass.listTireF,
                                listTireR = myNewClass.listTireR,
                                LabelF = myNewClass.LabelF,
                                LabelR = myNewClass.LabelR,
                                body = myNewClass.body,
                                trim = myNewClass.trim,
                                stud_holes = myNewClass.stud_holes,
                                pcd = myNewClass.pcd,
                                wheels = myNewClass.wheels,
                                bolt_pattern = myNewClass.bolt_pattern,
                                centre_bore = myNewClass.centre_bore,
                                engine_code = myNewClass.engine_code,
                                engine_type = myNewClass.engine_type,
                                lock_text = myNewClass.lock_text,
                                lock_type = myNewClass.lock_type,
                                slug = myNewClass.slug,
                                torque = myNewClass.torque
                            });
                        }
                    }
                }
                TireInformation = TireList.OrderBy(x => x.listTire).ToList();
                ListTireUnfiltered = TireList.OrderBy(x => x.listTire).ToList();
                TireSelect = null;
            }
        }
        async void SelectedVehicle()
        {
            if(!IsEnable)
                return;
            IsEnable = false;
            if (!await HasInternet())
                return;
            App.TireSlug= TireSelect.slug;
            App.Tire = TireSelect.listTire.ToUpper();
            var NavigationParams = new NavigationParameters();
            NavigationParams.Add("vehicle", TireSelect);
            await NavigationService.NavigateAsync("VehicleInfoPage", NavigationParams);
            IsEnable = true;
        }
        async Task<bool> HasInternet()
        {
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
            if (string.IsNullOrWhiteSpace(_searchText))
            {
                TireList = ListTireUnfiltered;
                TireInformation = ListTireUnfiltered;
                return;
            }

            ListTireFiltered = new List<WheelSizeVehicle>(ListTireUnfiltered.Where(i => i.listTire.ToLower().Contains(_searchText.ToLower())));
            TireInformation = ListTireFiltered;
            TireList = ListTireFiltered;
        }

    }
}
