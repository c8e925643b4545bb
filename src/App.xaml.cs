/*
 * Starts the Xamarin.Forms app by creating a Unity container, initializing the bootstrapper with
 * it, and then resolving the configuration and session manager from that container. The configured
 * culture is applied, and the first page is chosen by whether the session manager holds a
 * registration. On every start and resume, the app ensures each local SQLite table exists, asks
 * the app session service to refresh the version, and then swaps between the master page and the
 * login flow if the registration state has changed.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using RenreLia.Infrastructure;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.ViewModelLocator;
using RenreLia.Interfaces;
using RenreLia.Model.AppSession;
using RenreLia.Model.Configuration;
using RenreLia.Model.EventInfo;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.Invoice;
using RenreLia.Model.Menu;
using RenreLia.Model.PushNotifications;
using RenreLia.Model.Seminar;
using RenreLia.Model.Speaker;
using RenreLia.Model.Tag;
using RenreLia.Model.VenueDataGroup;
using RenreLia.Resources;
using RenreLia.Services;
using RenreLia.Views.Login;
using RenreLia.Views.PushNotification;
using SQLite;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Static so other code can resolve services from it; a new container replaces it each time
        /// an App is constructed.
        /// </summary>
        public static IUnityContainer Container { get; set; }

        public App(bool isPushNotificationRedirect = false)
        {
            //set global container
            Container = new UnityContainer();

            //initialize bootstrapper firstly
            BootStrapper.Initialize<SessionManager>(Container, new DependencyServiceWrapper());

            //set resource culture name
            var configuration = Container.Resolve<IConfiguration>();
            // Set before the view models and pages are created, so text they read from AppResource
            // uses the configured culture.
            AppResource.Culture = configuration.Culture;
            CultureInfo.DefaultThreadCurrentCulture = configuration.Culture;

            //initialize and define view models instance
            ViewModelLocator.InitializeViewModelLocator(Container);

            InitializeComponent();

            var sessionManager = Container.Resolve<ISessionManager>();
            // With no registration, the login page is shown even on a push-notification launch.
            if (sessionManager.Registration != null)
            {
                MainPage = new MasterPage();
                if (isPushNotificationRedirect)
                {
                    NavigationManager manager = new NavigationManager();
                    manager.SetNewDetailPage(new PushNotificationPage(), "");
                }
                
            }
            else
            {
                MainPage = new NavigationPage(new LoginRegistrationPage());
            }
        }

        /// <summary>
        /// OnResume and OnStart run the same sequence: tables are created before the version
        /// refresh, which may read them.
        /// </summary>
        protected override async void OnResume()
        {
            await UpdateDatabaseStructure();
            await RefreshAppVersion();
        }

        protected override async void OnStart()
        {
            await UpdateDatabaseStructure();
            await RefreshAppVersion();
        }

        /// <summary>
        /// In sqlite-net, CreateTableAsync creates a missing table and adds missing columns to an
        /// existing one, so running this on each start or resume carries schema changes to existing
        /// installs.
        /// </summary>
        private async Task UpdateDatabaseStructure()
        {
            var db = ConnectionManager.Connection;
            //Create tables
            await db.CreateTableAsync<SettingValueDTO>();
            await db.CreateTableAsync<ExhibitorDTO>();
            await db.CreateTableAsync<SeminarDTO>();
            await db.CreateTableAsync<SpeakerDTO>();
            await db.CreateTableAsync<SeminarSpeakerDTO>();
            await db.CreateTableAsync<EventInfoDTO>();
            await db.CreateTableAsync<PushNotification>();
            await db.CreateTableAsync<InvoiceDTO>();
            await db.CreateTableAsync<TagDTO>();
            await db.CreateTableAsync<SeminarProfile>();
            await db.CreateTableAsync<ExhibitorProfile>();
            await db.CreateTableAsync<SeminarTagDTO>();
            await db.CreateTableAsync<SeminarTrackDTO>();
            await db.CreateTableAsync<SeminarTheatreDTO>();
            await db.CreateTableAsync<VenueDataGroupDTO>();
            await db.CreateTableAsync<Model.AppSession.AppSession>(); // session
            await db.CreateTableAsync<ExhibitorProductDTO>();
            await db.CreateTableAsync<ExhibitorSelectionDTO>();
            await db.CreateTableAsync<MenuItemDTO>();
        }

        private async Task RefreshAppVersion()
        {
            await Container.Resolve<IAppSessionService>().RefreshAppVersion();

            var sessionManager = Container.Resolve<ISessionManager>();
            // Registration is read again after the refresh, since the refresh can change it.
            if (sessionManager.Registration == null)
            {
                // The page is replaced only when its type doesn't match the registration state, so
                // a correct page keeps its navigation stack.
                if (MainPage is MasterPage)
                {
                    MainPage = new NavigationPage(new LoginRegistrationPage());
                }
            }
            else
            {
                if (!(MainPage is MasterPage))
                {
                    MainPage = new MasterPage();
                }
            }
        }
    }
}
