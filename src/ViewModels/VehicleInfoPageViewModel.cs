/*
 * Turns one vehicle's wheel and tire data into display strings and lets the user mark the current
 * selection as a favorite. The constructor sets the star icon by looking up the App's current
 * Make, Year, Model, Engine and Tire in the favorite table. OnNavigatedTo then reads the "vehicle"
 * parameter and the App's static values and formats each field, writing "---" where a value is
 * missing. Source holds the favorite state as well as the icon: SaveFavorite inserts or deletes
 * depending on which file name it holds. The command methods share the IsEnable flag to ignore
 * repeated taps, and NavigationConfirm passes StudHoles, PCD and Hub on to MountingOptionsPage.
 */
using System;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using XF.Material.Forms.UI.Dialogs;
using VeldaRa.Resources;
using Prism.Services;
using System.Linq;
using Refit;
using VeldaRa.Service;
using VeldaRa.Model;
using VeldaRa.Data;

namespace VeldaRa.ViewModels
{
    public class VehicleInfoPageViewModel : ViewModelBase
    {
		/// <summary>
		/// Used only by HomeButton to ask the yes/no question before returning to the root page.
		/// </summary>
		private IPageDialogService _dialogService;
		/// <summary>
		/// Backing field for VehicleInformation; OnNavigatedTo fills it from the "vehicle"
		/// navigation parameter before it formats anything.
		/// </summary>
		private WheelSizeVehicle _vehicleInformation;
        private Favorite _favorite;

        public VehicleInfoPageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
            Title = AppResources.lbInformation;
			_dialogService = dialogService;
            // A count above zero means the selection is already saved, so the filled star is
            // shown. SaveFavorite later compares Source with "star_amarelo.png" to choose between
            // insert and delete, so these two file names must match the ones used there.
            if (_favoriteData.GetFavorite(App.Make, App.Year.ToString(), App.Model, App.Engine, App.Tire).Count() > 0)
            {
                Source = "fullstar_amarelo.png";

            }
            else
            {
                Source = "star_amarelo.png";

            }

            // Each command wraps its private async method in an async lambda so the view can bind
            // to a plain DelegateCommand.
            CommandConfirm = new DelegateCommand(async () =>
            {
                await NavigationConfirm();
            });
            CommandSaveFavorite = new DelegateCommand(async () =>
            {
                await SaveFavorite();
            });
            CommandGoback = new DelegateCommand(async () =>
            {
                await NavigationGoBack();
            });
            CommandHomeButton = new DelegateCommand(async () =>
            {
                await HomeButton();
            });
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this table already exists for the
        /// favorite lookup in the constructor even though it is declared below it.
        /// </summary>
        private FavoriteTable _favoriteData = new FavoriteTable();

        /// <summary>
        /// Prism does not await this async void override, so the page can appear before the fields
        /// below are set; the using block keeps the loading dialog open until formatting ends.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
		{
			using (await MaterialDialog.Instance.LoadingDialogAsync(message: AppResources.lbLoading, configuration: App.Current.LoadingConfiguration()))
			{
				// Without a "vehicle" entry, VehicleInformation keeps whatever value it already
				// had, and every read below depends on it being set.
				if (parameters.ContainsKey("vehicle"))
				{
					VehicleInformation = (WheelSizeVehicle)parameters["vehicle"];
				}
				Make = App.Make;
				CarModel = App.Model;
				ModelYear = App.Year.ToString();
				EngineTrim = App.Engine;
                TireInfo = App.Tire;
                Market = App.Market;

                LabelF = VehicleInformation.LabelF;
                LabelR = VehicleInformation.LabelR;
                // Each tire list is shown only when its string is not empty.
                IsVisibleTireR = VehicleInformation.listTireR != "" ? true : false;
                IsVisibleTireF = VehicleInformation.listTireF != "" ? true : false;
                // A non-empty rear list renames the front section from its default "Tire Info".
                if (IsVisibleTireR == true)
                {
                    TextFrontTireInfo = "Front Tire Info";
                }
                ListTireF = VehicleInformation.listTireF;
                ListTireR = VehicleInformation.listTireR;
                // Copies markers found in the rear list onto the end of the front text. For
                // example, front "X" with a rear list containing "Winter" and "OEM RFT" gives "X
                // (Winter OEM RFT)"; "Winter" alone gives "X (Winter)"; "OEM RFT" alone gives "X
                // (OEM RFT)".
                if (ListTireR.Contains("Winter"))
                {
                    ListTireF += " (Winter";
                    if (ListTireR.Contains("OEM RFT"))
                    {
                        ListTireF += " OEM RFT)";
                    }
                    else
                    {
                        ListTireF += ")";
                    }
                }
                else
                {
                    if (ListTireR.Contains("OEM RFT"))
                    {
                        ListTireF += " (OEM RFT)";
                    }
                }
				StudHoles = VehicleInformation.stud_holes;
				PCD = VehicleInformation.pcd;

				// Only the front rim of the first wheel entry sets Diameter; for example, rim "18"
				// becomes "18mm".
				if (VehicleInformation.wheels[0].front.rim != null && VehicleInformation.wheels[0].front.rim != "")
				{
					Diameter = VehicleInformation.wheels[0].front.rim + "mm";
				}
				else
				{
					Diameter = "---";
				}
				// "N/A" is treated like an empty pattern and shown as "---".
				if (VehicleInformation.bolt_pattern != "" && VehicleInformation.bolt_pattern != "N/A")
				{
					BoltPattern = VehicleInformation.bolt_pattern + "mm";
				}
				else
				{
					BoltPattern = "---";
				}
				// ToString follows the current culture, so 66.1 can become "66,1mm";
				// NavigationConfirm swaps commas for dots before passing Hub on.
				if (VehicleInformation.centre_bore != null)
				{
					Hub = VehicleInformation.centre_bore.ToString() + "mm";
				}
				else
				{
					Hub = "---";
				}
				// The two flags change only when both the hub and the bolt pattern ended up
				// missing; otherwise they keep their defaults, NoTools false and NoToolsButtom
				// true.
				if (Hub == "---")
				{
					if (BoltPattern == "N/A" || BoltPattern == "---")
					{
						NoTools = true;
						NoToolsButtom = false;
					}
				}
				if (VehicleInformation.lock_text != null)
				{
					// Text that starts with "M" is split on 'x' and each part gets a unit, e.g.
					// "M12x1.5" becomes "M12mm x 1.5mm"; other text is shown as it is.
					if (VehicleInformation.lock_text.Substring(0, 1) == "M")
					{
						string[] data = VehicleInformation.lock_text.Split('x');
						Thread = data[0] + "mm x " + data[1] + "mm";
                    }
                    else
					{
						Thread = VehicleInformation.lock_text;
					}
				}
				else
				{
					Thread = "---";
				}
				// Offset cases: both null gives "---"; equal values give one value, e.g. 45 gives
				// "45mm"; a null front with a rear value gives "--- | rear"; everything else lists
				// both axles. For example, front 40 and rear null reach the last branch, which
				// prints "40mm" for the front and an empty value before "mm" for the rear.
				if (VehicleInformation.wheels[0].front.rim_offset == null && VehicleInformation.wheels[0].rear.rim_offset == null)
				{
					Offset = "---";
				}
				else if (VehicleInformation.wheels[0].front.rim_offset == VehicleInformation.wheels[0].rear.rim_offset)
				{
					Offset = VehicleInformation.wheels[0].front.rim_offset.ToString() + "mm";
				}
				else if (VehicleInformation.wheels[0].front.rim_offset == null && VehicleInformation.wheels[0].rear.rim_offset != null)
				{
					Offset = $"{AppResources.lbEixoFront} --- | {AppResources.lbEixoRear} {VehicleInformation.wheels[0].rear.rim_offset}mm";
				}
				else
				{
					Offset = $"{AppResources.lbEixoFront} {VehicleInformation.wheels[0].front.rim_offset}mm | {AppResources.lbEixoRear} {VehicleInformation.wheels[0].rear.rim_offset}mm";
				}
				// Width is shown in inches, e.g. 8.5 gives 8.5".
				if (VehicleInformation.wheels[0].front.rim_width != null)
				{
					Width = VehicleInformation.wheels[0].front.rim_width.ToString() + "\"";
				}
				else
				{
					Width = "---";
				}
				if (VehicleInformation.lock_type != "" && VehicleInformation.lock_type != null)
				{
					LockType = VehicleInformation.lock_type.ToUpper();
				}
				else
				{
					LockType = "---";
				}
				if (VehicleInformation.torque != null)
				{
					string[] torque = VehicleInformation.torque.Split(new Char[] { '-' });
					if (torque.Count() == 2)
					{
						Torque = torque[0] + " / " + ((Convert.ToDouble(torque[0].Trim())) * 0.73756).ToString("#.00") + " lbf-ft - " + torque[1] + " / " + ((Convert.ToDouble(torque[1].Trim().Replace("Nm", ""))) * 0.73756).ToString("#.00") + "lbf-ft";
					}
					else
					{
						// For a single value such as "120 Nm": 120 × 0.73756 = 88.5072, which
						// Math.Round turns into 89, shown as "89lbf-ft".
						Torque = VehicleInformation.torque + "  / " + Math.Truncate(Math.Round((Convert.ToDouble(VehicleInformation.torque.Trim().Replace("Nm", ""))) * 0.73756)).ToString() + "lbf-ft";
					}
				}
				else
				{
					Torque = "---";
				}
				// With only a front tire, one section covers both axles. With both tires, front
				// and rear are filled separately and HasRearInformation is set. With no front
				// tire, no tire field is set and each keeps its initial value.
				if (VehicleInformation.wheels[0].front.tire != "" && VehicleInformation.wheels[0].rear.tire == "")
				{
					TitleTire = AppResources.lbTireFrontRear;
					if (VehicleInformation.wheels[0].front.load_index != null)
					{
						// The load index and the speed index are joined with no space, e.g. 94 and
						// "V" give "94V".
						LoadIndex = VehicleInformation.wheels[0].front.load_index.ToString() + VehicleInformation.wheels[0].front.speed_index;
					}
					else
					{
						LoadIndex = "---";
					}
					if (VehicleInformation.wheels[0].front.tire != "")
					{
						Size = VehicleInformation.wheels[0].front.tire;
					}
					else
					{
						Size = "---";
					}
					if (VehicleInformation.wheels[0].front.tire_pressure != null)
					{
						// A psi of -99 is shown as "---", the same as a missing pressure object.
						if (VehicleInformation.wheels[0].front.tire_pressure.psi != -99)
						{
							TirePressure = VehicleInformation.wheels[0].front.tire_pressure.psi.ToString() + " PSI";
						}
						else
						{
							TirePressure = "---";
						}
					}
					else
					{
						TirePressure = "---";
					}
				}
				else if (VehicleInformation.wheels[0].front.tire != "" && VehicleInformation.wheels[0].rear.tire != "")
				{
					HasRearInformation = true;

					TitleTire = AppResources.lbTireFront;
					if (VehicleInformation.wheels[0].front.load_index != null)
					{
						LoadIndex = VehicleInformation.wheels[0].front.load_index.ToString() + VehicleInformation.wheels[0].front.speed_index;
					}
					else
					{
						LoadIndex = "---";
					}
					if (VehicleInformation.wheels[0].front.tire != "")
					{
						Size = VehicleInformation.wheels[0].front.tire;
					}
					else
					{
						Size = "---";
					}
					if (VehicleInformation.wheels[0].front.tire_pressure != null)
					{
						if (VehicleInformation.wheels[0].front.tire_pressure.psi != -99)
						{
							TirePressure = VehicleInformation.wheels[0].front.tire_pressure.psi.ToString() + " PSI";
						}
						else
						{
							TirePressure = "---";
						}
					}
					else
					{
						TirePressure = "---";
					}
					// The rear fields use the same rules as the front ones: load plus speed index,
					// size, and a pressure where -99 or null gives "---".
					if (VehicleInformation.wheels[0].rear.load_index != null)
					{
						LoadIndexRear = VehicleInformation.wheels[0].rear.load_index.ToString() + VehicleInformation.wheels[0].rear.speed_index;
					}
					else
					{
						LoadIndexRear = "---";
					}
					if (VehicleInformation.wheels[0].rear.tire != "")
					{
						SizeRear = VehicleInformation.wheels[0].rear.tire;
					}
					else
					{
						SizeRear = "---";
					}
					if (VehicleInformation.wheels[0].rear.tire_pressure != null)
					{
						if (VehicleInformation.wheels[0].rear.tire_pressure.psi != -99)
						{
							TirePressureRear = VehicleInformation.wheels[0].rear.tire_pressure.psi.ToString() + " PSI";
						}
						else
						{
							TirePressureRear = "---";
						}
					}
					else
					{
						TirePressureRear = "---";
					}
				}
			}
		}

        #region properties

		/// <summary>
		/// Every read in OnNavigatedTo goes through this property, so it must be set before
		/// formatting starts.
		/// </summary>
		public WheelSizeVehicle VehicleInformation
		{
			get { return this._vehicleInformation; }
			set { SetProperty(ref _vehicleInformation, value); }
		}

        public Favorite Favorite
        {
            get { return this._favorite; }
            set { SetProperty(ref _favorite, value); }
        }

        private bool _isEnable = true;
        public bool IsEnable
        {
            get { return this._isEnable; }
            set { SetProperty(ref _isEnable, value); }
        }

        private String _make = "";
        public String Make
        {
            get { return this._make; }
            set { SetProperty(ref _make, value); }
        }

        private String _carModel = "";
        public String CarModel
        {
            get { return this._carModel; }
            set { SetProperty(ref _carModel, value); }
        }

        private String _modelYear = "";
        public String ModelYear
        {
            get { return this._modelYear; }
            set { SetProperty(ref _modelYear, value); }
        }

        private String _engineTrim = "";
        public String EngineTrim
        {
            get { return this._engineTrim; }
            set { SetProperty(ref _engineTrim, value); }
        }

        private String _market = "";
        public String Market
        {
            get { return this._market; }
            set { SetProperty(ref _market, value); }
        }

        private String _tireInfo = "";
        public String TireInfo
        {
            get { return this._tireInfo; }
            set => this.SetProperty(ref this._tireInfo, value);
        }

        private String _diameter = "";
        public String Diameter
        {
            get { return this._diameter; }
            set { SetProperty(ref _diameter, value); }
        }

        private String _boltPattern = "";
        public String BoltPattern
        {
            get { return this._boltPattern; }
            set { SetProperty(ref _boltPattern, value); }
        }

        private String _hub = "";
        public String Hub
        {
            get { return this._hub; }
            set { SetProperty(ref _hub, value); }
        }

        private String _thread = "";
        public String Thread
        {
            get { return this._thread; }
            set { SetProperty(ref _thread, value); }
        }

        private String _offset = "";
        public String Offset
        {
            get { return this._offset; }
            set { SetProperty(ref _offset, value); }
        }

        private String _width = "";
        public String Width
        {
            get { return this._width; }
            set { SetProperty(ref _width, value); }
        }

        private String _lockType = "";
        public String LockType
        {
            get { return this._lockType; }
            set { SetProperty(ref _lockType, value); }
        }

        private String _torque = "";
        public String Torque
        {
            get { return this._torque; }
            set { SetProperty(ref _torque, value); }
        }

        private String _source = "";
        public String Source
        {
            get { return this._source; }
            set { SetProperty(ref _source, value); }
        }

        /// <summary>
        /// Keeps "TIRE" when neither tire branch in OnNavigatedTo runs.
        /// </summary>
        private String _titleTire = "TIRE";
        public String TitleTire
        {
            get { return this._titleTire; }
            set { SetProperty(ref _titleTire, value); }
        }

        private String _size = "";
        public String Size
        {
            get { return this._size; }
            set { SetProperty(ref _size, value); }
        }

        private String _tirePressure = "";
        public String TirePressure
        {
            get { return this._tirePressure; }
            set { SetProperty(ref _tirePressure, value); }
        }

        private String _loadIndex = "";
        public String LoadIndex
        {
            get { return this._loadIndex; }
            set { SetProperty(ref _loadIndex, value); }
        }

        private String _sizeRear = "";
        public String SizeRear
        {
            get { return this._sizeRear; }
            set { SetProperty(ref _sizeRear, value); }
        }

        private String _tirePressureRear = "";
        public String TirePressureRear
        {
            get { return this._tirePressureRear; }
            set { SetProperty(ref _tirePressureRear, value); }
        }

        private String _loadIndexRear = "";
        public String LoadIndexRear
        {
            get { return this._loadIndexRear; }
            set { SetProperty(ref _loadIndexRear, value); }
        }

        /// <summary>
        /// Set to true only when both front and rear tire sizes are present; nothing in this class
        /// sets it back to false.
        /// </summary>
        private bool _hasRearInformation;

        public bool HasRearInformation
        {
            get { return this._hasRearInformation; }
            set { SetProperty(ref _hasRearInformation, value); }
        }

        private int? _studholes;

        public int? StudHoles
        {
            get { return this._studholes; }
            set { SetProperty(ref _studholes, value); }
        }

        private double? _pcd;
        public double? PCD
        {
            get { return this._pcd; }
            set { SetProperty(ref _pcd, value); }
        }

        /// <summary>
        /// Starts true; OnNavigatedTo sets it false together with NoTools true, and only when both
        /// hub and bolt pattern are "---".
        /// </summary>
        private bool _noToolsButtom = true;
        public bool NoToolsButtom
        {
            get { return this._noToolsButtom; }
            set { SetProperty(ref _noToolsButtom, value); }
        }

        private bool _noTools = false;
        public bool NoTools
        {
            get { return this._noTools; }
            set { SetProperty(ref _noTools, value); }
        }

        private String _labelR = "";
        public String LabelR
        {
            get { return this._labelR; }
            set { SetProperty(ref _labelR, value); }
        }
        
        private String _labelF = "";
        public String LabelF
        {
            get { return this._labelF; }
            set { SetProperty(ref _labelF, value); }
        }

        private String _listTireF = "";
        public String ListTireF
        {
            get { return _listTireF; }
            set { SetProperty(ref _listTireF, value); }
        }

        private String _listTireR = "";
        public String ListTireR
        {
            get { return _listTireR; }
            set { SetProperty(ref _listTireR, value); }
        }

        private Boolean _IsVisibleTireF = false;
        public Boolean IsVisibleTireF
        {
            get { return _IsVisibleTireF; }

            set { SetProperty(ref _IsVisibleTireF, value); }
        }

        private Boolean _IsVisibleTireR = false;
        public Boolean IsVisibleTireR
        {
            get => _IsVisibleTireR;
            set => this.SetProperty(ref this._IsVisibleTireR, value);
        }

        /// <summary>
        /// Becomes "Front Tire Info" when a rear tire list exists.
        /// </summary>
        private String _TextFrontTireInfo = "Tire Info";
        public String TextFrontTireInfo
        {
            get { return _TextFrontTireInfo; }
            set => this.SetProperty(ref this._TextFrontTireInfo, value);
        }

        #endregion

        #region commands

        public DelegateCommand CommandConfirm { get; private set; }
		public DelegateCommand CommandSaveFavorite { get; set; }
		public DelegateCommand CommandGoback { get; private set; }
        public DelegateCommand CommandHomeButton { get; private set; }

		#endregion

		#region command functions

		/// <summary>
		/// IsEnable blocks a second tap while navigation is still running and is restored once
		/// NavigateAsync completes. RimBolt gets StudHoles as it is, which may be null. RimBoltDiam
		/// gets PCD as text with commas changed to dots, e.g. 114,3 gives "114.3", and a null PCD
		/// gives "". RimDiam gets Hub without "mm", e.g. "66,1mm" gives "66.1", while "---" is
		/// passed unchanged.
		/// </summary>
		private async Task NavigationConfirm()
		{
			if (!IsEnable) return;
			IsEnable = false;

			NavigationParameters navParam = new NavigationParameters();
			navParam.Add("RimBolt", StudHoles);
			navParam.Add("RimBoltDiam", PCD.ToString().Replace(",", "."));
			navParam.Add("RimDiam", Hub.Replace(",", ".").Replace("mm", ""));
            await this.NavigationService.NavigateAsync("MountingOptionsPage", navParam);

			IsEnable = true;
		}

		/// <summary>
		/// The current icon decides the action: the empty star inserts a Favorite built from the
		/// App's current names and slugs, and the full star deletes one. The delete call gets a
		/// newly built Favorite with the same field values, not the object that was inserted. There
		/// is no await, so the method runs to the end synchronously.
		/// </summary>
		private async Task SaveFavorite()
		{
            if (!IsEnable) return;
			IsEnable = false;
            if (Source == "star_amarelo.png")
            {
                Favorite = new Favorite { fav_Make = App.Make, fav_Model = App.Model, fav_Tire = App.Tire, fav_Year = App.Year,
                    fav_Engine = App.Engine, fav_MakeSlug = App.MakeSlug, fav_ModelSlug = App.ModelSlug, fav_TireSlug = App.TireSlug, fav_YearSlug = App.YearSlug,
                    fav_EngineSlug = App.EngineSlug
                };

                _favoriteData.insertFavorite(Favorite);
                Source = "fullstar_amarelo.png";
            }
            else
            {
                Favorite = new Favorite
                {
                    fav_Make = App.Make,
                    fav_Model = App.Model,
                    fav_Tire = App.Tire,
                    fav_Year = App.Year,
                    fav_Engine = App.Engine,
                    fav_MakeSlug = App.MakeSlug,
                    fav_ModelSlug = App.ModelSlug,
                    fav_TireSlug = App.TireSlug,
                    fav_YearSlug = App.YearSlug,
                    fav_EngineSlug = App.EngineSlug
                };

                _favoriteData.deleteFavorite(Favorite);
                Source = "star_amarelo.png";
            }
            IsEnable = true;
        }

        /// <summary>
        /// Only a "yes" answer pops the stack back to the root page; "no" leaves the current page
        /// open.
        /// </summary>
        private async Task HomeButton()
        {
            bool lMessageResponse = await _dialogService.DisplayAlertAsync(AppResources.lbInformationMessageTitle, AppResources.lbReturnHomeScreen, AppResources.lbYes, AppResources.lbNo);

            if (lMessageResponse == true)
            {
                await NavigationService.GoBackToRootAsync();
            }
        }

        /// <summary>
        /// Goes back one page, with no confirmation.
        /// </summary>
        private async Task NavigationGoBack()
		{
			await NavigationService.GoBackAsync();
		}

		#endregion
    }
}
