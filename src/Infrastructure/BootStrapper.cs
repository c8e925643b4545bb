/*
 * Fills a Unity container with the app's service mappings so later resolves can build each service
 * with its dependencies. Nothing is resolved here; each mapping only tells the container which
 * class to build, or which factory to call, when the interface is asked for. Two lifetimes are
 * used: ContainerControlledLifetimeManager keeps one instance for the life of the container, and
 * registrations without a lifetime manager get Unity's default transient lifetime, a fresh
 * instance per resolve. Initialize must run before anything resolves these interfaces, since Unity
 * cannot build an unmapped interface.
 */
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.Device;
using RenreLia.Infrastructure.Helpers;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Services;
using RenreLia.ViewModel.EventContextSelection;
using Unity;
using Unity.Lifetime;

namespace RenreLia.Infrastructure
{
    /// <summary>
    /// Static because it holds no state; callers pass in the container and the DependencyService
    /// wrapper.
    /// </summary>
    public static class BootStrapper
    {
        /// <summary>
        /// Registers every service with its class; the platform-only interfaces come from
        /// DependencyService through the wrapper when first resolved.
        /// </summary>
        public static void Initialize<TSession>(IUnityContainer container, DependencyServiceWrapper dependencyService)
            where TSession : ISessionManager
        {
            container.RegisterType<IConfiguration, Configuration>(new ContainerControlledLifetimeManager());
            // Configuration and the session manager are singletons, so every service shares one
            // session; TSession lets each caller choose the class behind ISessionManager.
            container.RegisterType<ISessionManager, TSession>(new ContainerControlledLifetimeManager());
            // An open generic mapping: a request for IRepository<X> builds Repository<X> for any
            // X, so no per-entity registration is needed.
            container.RegisterType(typeof(IRepository<>), typeof(Repository<>));

            // These are transient: each resolve, including each constructor parameter, gets a new
            // instance, so state held in an instance field is not shared between consumers.
            container.RegisterType<IRestApiClient, RestApiClient>();
            container.RegisterType<IImageUriProvider, ImageUriProvider>();
            container.RegisterType<IInvoiceUriProvider, InvoiceUriProvider>();
            container.RegisterType<IDeviceInfoProvider, DeviceInfoProvider>();
            container.RegisterType<IPermissionManager, PermissionManager>();
            container.RegisterType<INavigationManager, NavigationManager>();
            container.RegisterType<IOfflineSyncManager, OfflineSyncManager>();
            container.RegisterType<ILoggerService, LoggerService>();
            container.RegisterType<IConfigurationService, ConfigurationService>();
            container.RegisterType<IAppSessionService, AppSessionService>();
            container.RegisterType<IAuthenticationService, AuthenticationService>();
            container.RegisterType<ILoginManager, LoginManager>();
            container.RegisterType<IMenuService, MenuService>();
            container.RegisterType<IEventService, EventService>();
            container.RegisterType<IEventRegistrationService, EventRegistrationService>();
            container.RegisterType<IImageService, ImageService>();
            container.RegisterType<IExhibitorService, ExhibitorService>();
            container.RegisterType<IMeetupService, MeetupService>();
            container.RegisterType<ICommunityService, CommunityService>();
            container.RegisterType<IFormService, FormService>();
            container.RegisterType<IEventInfoService, EventInfoService>();
            container.RegisterType<IFloorPlanService, FloorPlanService>();
            container.RegisterType<IContentCollectService, ContentCollectService>();
            container.RegisterType<IAttendeeService, AttendeeService>();
            container.RegisterType<IBusinessCardService, BusinessCardService>();
            container.RegisterType<IInvoiceService, InvoiceService>();
            container.RegisterType<IPushNotificationService, PushNotificationService>();
            container.RegisterType<IQAService, QAService>();
            container.RegisterType<IRatingService, RatingService>();
            container.RegisterType<IScanService, ScanService>();
            container.RegisterType<IScannerService, ScannerService>();
            container.RegisterType<ISeminarService, SeminarService>();
            container.RegisterType<ISeminarTheatreService, SeminarTheatreService>();
            container.RegisterType<ISeminarTrackService, SeminarTrackService>();
            container.RegisterType<ISpeakerService, SpeakerService>();
            container.RegisterType<ITagService, TagService>();
            container.RegisterType<ITrackingService, TrackingService>();
            container.RegisterType<IVenueDataGroupService, VenueDataGroupService>();

            // the event context bar and ChangeEventPage share one view model
            container.RegisterType<EventContextSelectionViewModel>(new ContainerControlledLifetimeManager());

            // A factory registration without a lifetime manager runs its lambda on each resolve;
            // whether the same object comes back is up to the wrapper. The lambda captures the
            // wrapper passed to Initialize.
            container.RegisterFactory<IFileHelper>(c => dependencyService.Get<IFileHelper>());
            container.RegisterFactory<IPhoneContactsService>(c => dependencyService.Get<IPhoneContactsService>());
            container.RegisterFactory<IPushNotificationProvider>(c => dependencyService.Get<IPushNotificationProvider>());
        }
    }
}
