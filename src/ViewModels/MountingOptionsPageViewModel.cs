/*
 * Backs the mounting-options page: it receives a rim's bolt count, bolt diameter and rim diameter
 * as navigation parameters, and when the user picks one of four tool types it fetches matching
 * tool lists from a ToolsTable and exposes them for the view to bind, with titles, visibility
 * flags and list heights. OnNavigatedTo has to run before a selection, because the lookups read
 * the rim values it stores. IsEnable works as a busy flag shared by the tool lookup and the home
 * command, so neither starts while the other has it cleared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using XF.Material.Forms.UI.Dialogs;
using VeldaRa.Resources;
using VeldaRa.Model;
using VeldaRa.Data;

namespace VeldaRa.ViewModels
{
    public class MountingOptionsPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Height in view units of one list row; a list's height is this times its tool count, so
        /// three tools give 120.
        /// </summary>
        private const double RowHeight = 40;

        private ToolsTable _toolsData = new ToolsTable();
        /// <summary>
        /// Stays null when the parameter is not passed, and then the Speed Plate, Kit and flange
        /// lookups are skipped and their lists stay empty.
        /// </summary>
        private int? _rimBolt;
        /// <summary>
        /// Both diameters stay empty strings when not passed and go to the table lookups unchanged.
        /// </summary>
        private string _rimBoltDiam = "";
        private string _rimDiam = "";

        public MountingOptionsPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            Title = AppResources.lbMountingOptions;

            CommandHome = new DelegateCommand(async () =>
            {
                await HomeButton();
            });
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Each value is replaced only when its key is present, so a key left out keeps
            // whatever this instance held before.
            if (parameters.ContainsKey("RimBolt"))
            {
                // The parameter must hold a boxed int or null; any other type makes this cast
                // throw.
                _rimBolt = (int?)parameters["RimBolt"];
            }
            if (parameters.ContainsKey("RimBoltDiam"))
            {
                _rimBoltDiam = (string)parameters["RimBoltDiam"];
            }
            if (parameters.ContainsKey("RimDiam"))
            {
                _rimDiam = (string)parameters["RimDiam"];
            }
        }

        #region properties

        /// <summary>
        /// Busy flag: false while a tool lookup or the home navigation runs, and both return at
        /// once if it is already false.
        /// </summary>
        private bool _isEnable = true;
        public bool IsEnable
        {
            get { return this._isEnable; }
            set { SetProperty(ref _isEnable, value); }
        }

        /// <summary>
        /// These strings must match the switch cases in SelectedTools exactly; an item with no
        /// matching case leaves both lists empty.
        /// </summary>
        private List<string> _toolsOptions = new List<string> { "Cone", "Collet", "Speed Plate", "Kit" };
        public List<string> ToolsOptions
        {
            get { return this._toolsOptions; }
            set { SetProperty(ref _toolsOptions, value); }
        }

        private string _toolsOptionsSelected;
        public string ToolsOptionsSelected
        {
            get { return this._toolsOptionsSelected; }
            set
            {
                SetProperty(ref _toolsOptionsSelected, value);
                // A null value is stored but starts no lookup.
                if (value != null)
                {
                    // SelectedTools is async void, so the setter returns at its first await and
                    // does not see anything the lookup throws.
                    SelectedTools();
                }
            }
        }

        private bool _hasTools;
        public bool HasTools
        {
            get { return this._hasTools; }
            set { SetProperty(ref _hasTools, value); }
        }

        private string _toolImage = "";
        public string ToolImage
        {
            get { return this._toolImage; }
            set { SetProperty(ref _toolImage, value); }
        }

        private string _benefitsDescription = "";
        public string BenefitsDescription
        {
            get { return this._benefitsDescription; }
            set { SetProperty(ref _benefitsDescription, value); }
        }

        private bool _hasToosl1;
        public bool HasToosl1
        {
            get { return this._hasToosl1; }
            set { SetProperty(ref _hasToosl1, value); }
        }

        private string _title1 = "";
        public string Title1
        {
            get { return this._title1; }
            set { SetProperty(ref _title1, value); }
        }

        private List<Tools> _listTools1 = new List<Tools>();
        public List<Tools> ListTools1
        {
            get { return this._listTools1; }
            set { SetProperty(ref _listTools1, value); }
        }

        private double _sizeHeight;
        public double SizeHeight
        {
            get { return this._sizeHeight; }
            set { SetProperty(ref _sizeHeight, value); }
        }

        private bool _hasTools2;
        public bool HasTools2
        {
            get { return this._hasTools2; }
            set { SetProperty(ref _hasTools2, value); }
        }

        private string _title2 = "";
        public string Title2
        {
            get { return this._title2; }
            set { SetProperty(ref _title2, value); }
        }

        private List<Tools> _listTools2 = new List<Tools>();
        public List<Tools> ListTools2
        {
            get { return this._listTools2; }
            set { SetProperty(ref _listTools2, value); }
        }

        private double _sizeHeight2;
        public double SizeHeight2
        {
            get { return this._sizeHeight2; }
            set { SetProperty(ref _sizeHeight2, value); }
        }

        private bool _btnVisible = true;
        public bool BtnVisible
        {
            get { return this._btnVisible; }
            set { SetProperty(ref _btnVisible, value); }
        }

        #endregion

        #region commands

        public DelegateCommand CommandHome { get; private set; }

        #endregion

        #region command functions

        /// <summary>
        /// Runs the lookup for the current selection under a loading dialog, then replaces every
        /// bound tool property in one pass.
        /// </summary>
        private async void SelectedTools()
        {
            // A selection made while another lookup or the home navigation runs is dropped here,
            // not queued.
            if (!IsEnable) return;
            IsEnable = false;

            // Disposing the dialog handle at the end of the using block closes the loading dialog.
            using (await MaterialDialog.Instance.LoadingDialogAsync(message: AppResources.lbLoadingTools, configuration: App.Current.LoadingConfiguration()))
            {
                // Both lists start empty, so a case that fetches nothing still leaves valid
                // zero-count lists for the counts below.
                List<Tools> tools1 = new List<Tools>();
                List<Tools> tools2 = new List<Tools>();

                switch (ToolsOptionsSelected)
                {
                    // Cone and Collet look up by rim diameter and also fill the flange list; Speed
                    // Plate and Kit fill only the first list.
                    case "Cone":
                        tools1 = _toolsData.GetConeTools(_rimDiam);
                        tools2 = GetFlangeTools();
                        break;
                    case "Collet":
                        tools1 = _toolsData.GetColletTools(_rimDiam);
                        tools2 = GetFlangeTools();
                        break;
                    case "Speed Plate":
                        // Without a bolt count the table is not called and the first list stays
                        // empty.
                        if (_rimBolt.HasValue)
                        {
                            tools1 = _toolsData.GetSpeedPlateTools(_rimBoltDiam, _rimBolt.Value);
                        }
                        break;
                    case "Kit":
                        if (_rimBolt.HasValue)
                        {
                            tools1 = _toolsData.GetKitTools(_rimBoltDiam, _rimDiam, _rimBolt.Value);
                        }
                        break;
                }

                Title1 = ToolsOptionsSelected;
                // The second list always holds flange plates, which only Cone and Collet fill.
                Title2 = "Flange Plate";
                ListTools1 = tools1;
                ListTools2 = tools2;
                // Example: 3 cone tools and 0 flange plates give HasToosl1 true, HasTools2 false,
                // SizeHeight 120, SizeHeight2 0 and HasTools true.
                HasToosl1 = tools1.Count > 0;
                HasTools2 = tools2.Count > 0;
                SizeHeight = RowHeight * tools1.Count;
                SizeHeight2 = RowHeight * tools2.Count;
                HasTools = HasToosl1 || HasTools2;

                // The first tool of the first list, or of the second when the first is empty,
                // supplies the picture and description; with no tools at all both become empty
                // strings.
                Tools firstTool = tools1.Concat(tools2).FirstOrDefault();
                ToolImage = firstTool?.to_Image ?? "";
                BenefitsDescription = firstTool?.to_Application ?? "";
            }

            IsEnable = true;
        }

        /// <summary>
        /// Flange plates depend on bolt diameter and bolt count; with no count an empty list is
        /// returned and the table is not called.
        /// </summary>
        private List<Tools> GetFlangeTools()
        {
            if (!_rimBolt.HasValue)
            {
                return new List<Tools>();
            }
            return _toolsData.GetFlangeTools(_rimBoltDiam, _rimBolt.Value);
        }

        /// <summary>
        /// Returns to the first page of the navigation stack, guarded by the same busy flag as the
        /// tool lookup.
        /// </summary>
        private async Task HomeButton()
        {
            if (!IsEnable) return;
            IsEnable = false;

            await NavigationService.GoBackToRootAsync();

            IsEnable = true;
        }

        #endregion
    }
}
