/*
 * Sets up the Prism application. It registers the pages with their view models. On start-up it
 * initialises Material, merges a style set chosen by screen width, starts a store-version lookup
 * and navigates to MainPage inside a NavigationPage. It also holds process-wide static state: the
 * selected make, year, model, engine and tire with their slugs, a market, the store version once
 * found, and a lazily created database connection. Instance helpers build a loading-dialog
 * configuration and report whether internet access is available, and App.Current gives typed
 * access to them.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using VeldaRa.ViewModels;
using VeldaRa.Data;
using Prism;
using Prism.Ioc;
using Prism.DryIoc;
using VeldaRa.Views;
using System.Security.Cryptography.X509Certificates;
using VeldaRa.Service;
using Refit;
using Xamarin.Essentials;
using XF.Material.Forms.UI.Dialogs.Configurations;
using Plugin.StoreInfo;
using System.Net;

namespace VeldaRa
{
    public partial class App : PrismApplication
    {
        MaterialLoadingDialogConfiguration LoadingDialogConfiguration;
        const int smallWidthResolution = 1280;
        const int smallHeightResolution = 800;

        /// <summary>
        /// These static properties hold one value per process, shared by every caller. None is set
        /// in this class, so the string ones start as null and the int ones as 0.
        /// </summary>
        public static string MakeSlug { get; set; }

        public static int YearSlug { get; set; }
        public static string ModelSlug { get; set; }

        public static string EngineSlug { get; set; }

        public static string TireSlug { get; set; }

        public static string Make { get; set; }

        public static int Year { get; set; }
        public static string Model { get; set; }
        public static string Engine { get; set; }
        public static string Tire { get; set; }

        public static string Market { get; set; }

        /// <summary>
        /// Null until something sets it. checkVersion sets it only after the store lookup succeeds
        /// and its text parses as a Version.
        /// </summary>
        public static Version AppStoreVersion { get; set; }

        static BDConnection database;

        // Create the BDConnection connection to our
        // database file.
        public static BDConnection Database
        {
            get
            {
                // Lazy creation: the first get opens the connection on VELDARA.db in the
                // MyDocuments folder, and every later get returns that same instance.
                if (database == null)
                {
                    database = new BDConnection(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "VELDARA.db"));
                }
                return database;
            }
        }

        /// <summary>
        /// Hides the base static Current with a typed version. The cast gives null before an
        /// application object exists and throws InvalidCastException if the current application is
        /// not an App.
        /// </summary>
        public static new App Current { get { return (App)Xamarin.Forms.Application.Current; } }

        /// <summary>
        /// The Prism base constructor drives start-up, calling RegisterTypes before OnInitialized.
        /// The initializer lets each platform add its own registrations.
        /// </summary>
        public App(IPlatformInitializer initializer) : base(initializer) { }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // NavigationPage must be registered so the "NavigationPage" segment of the start-up
            // URI resolves. Each page is keyed by its type name, so renaming a page class changes
            // the key used to navigate to it.
            containerRegistry.RegisterForNavigation<Xamarin.Forms.NavigationPage>();
            containerRegistry.RegisterForNavigation<MainPage, MainPageViewModel>();
            containerRegistry.RegisterForNavigation<EULAPage, EULAPageViewModel>();
            // This page and its view model sit in the PDF namespaces, so both are named with their
            // namespace.
            containerRegistry.RegisterForNavigation<Views.PDF.EULA_PDFPage, PDF.ViewModels.EULA_PDFPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountRegPage, AccountRegPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountPasswordPage, AccountPasswordPageViewModel>();
            containerRegistry.RegisterForNavigation<SelectMakePage, SelectMakePageViewModel>();
            containerRegistry.RegisterForNavigation<SelectYearPage, SelectYearPageViewModel>();
            containerRegistry.RegisterForNavigation<SelectCarModelPage, SelectCarModelPageViewModel>();
            containerRegistry.RegisterForNavigation<SelectEnginePage, SelectEnginePageViewModel>();
            containerRegistry.RegisterForNavigation<SelectTirePage, SelectTirePageViewModel>();
            containerRegistry.RegisterForNavigation<VehicleInfoPage, VehicleInfoPageViewModel>();
            containerRegistry.RegisterForNavigation<MountingOptionsPage, MountingOptionsPageViewModel>();
            containerRegistry.RegisterForNavigation<FavoritePage, FavoritePageViewModel>();
            containerRegistry.RegisterForNavigation<VersionHistoryPage, VersionHistoryPageViewModel>();
            containerRegistry.RegisterForNavigation<AboutPage, AboutPageViewModel>();
        }

        /// <summary>
        /// async void because it overrides a void method, so an exception thrown after the first
        /// await cannot reach the caller.
        /// </summary>
        protected override async void OnInitialized()
        {
            InitializeComponent();


            XF.Material.Forms.Material.Init(this);
            // Load styles
            LoadStyles();
            // The returned task is discarded. Navigation therefore starts without waiting for the
            // store lookup, and AppStoreVersion may still be null when MainPage first appears.
            checkVersion();
            await NavigationService.NavigateAsync("NavigationPage/MainPage");

        }

        private async Task checkVersion()
        {
            // On the first launch after install, the UUID entry is removed so that no value kept
            // under that key in secure storage carries over into this install.
            if (VersionTracking.IsFirstLaunchEver)
            {
                try
                {
                    // this links to Xamarin.Essentials
                    SecureStorage.Remove("UUID");
                }
                catch (Exception)
                {
                    // Possible that device doesn't support secure storage on device.
                }   

            }

            string StoreVersionInfo = "";
            try
            {
                // Android uses one store package id and every other platform uses another. Only
                // the StoreVersion text of the result is kept.
                if(DeviceInfo.Platform == DevicePlatform.Android)
                {
                    StoreVersionInfo = (await CrossStoreInfo.Current.GetAppInfo("com.embarcadero.QuaviRo")).StoreVersion;
                } else
                {
                    StoreVersionInfo = (await CrossStoreInfo.Current.GetAppInfo("com.snaponequipment.VELDARA")).StoreVersion;
                }
                
            }
            catch (Exception e)
            {
                // On any lookup error the method returns here, leaving AppStoreVersion unchanged.
                return;
            }

            // Version parses dotted numbers: "2.3.1" gives Major 2, Minor 3, Build 1. An empty or
            // non-numeric text throws here, outside the try, which faults the returned task.
            AppStoreVersion = new Version(StoreVersionInfo);
        }

        private void LoadStyles()
        {

            // A narrow screen gets the UltraSmall label, image and button dictionaries. Frame,
            // layout, grid and list view use the SmallDevices dictionaries in both branches.
            if (CheckScreenSize())
            {
                //Small device resources
                this.dictionary.MergedDictionaries.Add(Style.Frame.SmallDevicesFrame.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.Layout.SmallDevicesLayout.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.Label.UltraSmallDevicesLabel.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.Grid.SmallDevicesGrid.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.Image.UltraSmallDevicesImage.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.ListView.SmallDevicesListView.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.Button.UltraSmallDevicesButton.SharedInstance);
            }
            else
            {
                this.dictionary.MergedDictionaries.Add(Style.Frame.SmallDevicesFrame.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.Layout.SmallDevicesLayout.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.Label.SmallDevicesLabel.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.Grid.SmallDevicesGrid.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.Image.SmallDevicesImage.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.ListView.SmallDevicesListView.SharedInstance);
                this.dictionary.MergedDictionaries.Add(Style.Button.SmallDevicesButton.SharedInstance);
            }


        }

        private static bool CheckScreenSize()
        {
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            // Pixels divided by density give device-independent width. For example, 1080 px at
            // density 3 is 360, which is at most 375, so the result is true; 1440 px at density
            // 3.5 is about 411, so it is false.
            var width = displayInfo.Width / displayInfo.Density;

            if (width <= 375)
                return true;
            else
                return false;
        }

        public MaterialLoadingDialogConfiguration LoadingConfiguration()
        {
            // Each call creates a new configuration and replaces the one kept in the field, so
            // every caller gets its own object.
            LoadingDialogConfiguration = new MaterialLoadingDialogConfiguration();
            LoadingDialogConfiguration.BackgroundColor = Xamarin.Forms.Color.FromHex("EA1D2C");
            LoadingDialogConfiguration.MessageTextColor = Xamarin.Forms.Color.White;
            LoadingDialogConfiguration.TintColor = Xamarin.Forms.Color.White;
            LoadingDialogConfiguration.CornerRadius = 8;

            return LoadingDialogConfiguration;
        }
        public bool CheckConnection()
        {
            var current = Connectivity.NetworkAccess;
        

            // Only full internet access counts. ConstrainedInternet, Local, None and Unknown all
            // give false.
            if (current == NetworkAccess.Internet)
            {
                return true;
            }

            return false;
        }
    }
}
