/*
 * Rebuilds the local SQLite cache at login and refills it from the server, showing progress
 * through a caller-supplied indicator. Login first drops and recreates the tables for the synced
 * DTO types on the shared ConnectionManager connection. It then hands one service after another to
 * IOfflineSyncManager.SyncEntities, which does the download for that service. Every step is
 * awaited before the next message is shown, so the steps run strictly in sequence. Push
 * notification registration comes last, after all data steps have finished.
 */
using System;
using System.Threading.Tasks;
using RenreLia.Interfaces;
using SQLite;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Resources;

namespace RenreLia.Services
{
    /// <summary>
    /// Implements ILoginManager by coordinating the injected services below, and holds no state
    /// besides those references.
    /// </summary>
    public class LoginManager : ILoginManager
    {
        /// <summary>
        /// The sync manager performs most download steps, and the services after it are the sources
        /// handed to it, plus the push provider used only for registration.
        /// </summary>
        private readonly IOfflineSyncManager _offlineSyncManager;
        private readonly IExhibitorService _exhibitorService;
        private readonly ISpeakerService _speakerService;
        private readonly ISeminarService _seminarService;
        private readonly IEventInfoService _eventInfoService;
        private readonly IFloorPlanService _floorPlanService;
        private readonly IPushNotificationProvider _pushNotificationProvider;
        private readonly IPushNotificationService _pushNotificationService;
        private readonly IInvoiceService _invoiceService;
        private readonly ITagService _tagService;
        private readonly ISeminarTrackService _seminarTrackService;
        private readonly IVenueDataGroupService _venueDataGroupService;
        private readonly ISeminarTheatreService _seminarTheatreService;
        private readonly IMenuService _menuService;

        /// <summary>
        /// Receives all collaborators through dependency injection and keeps them for Login, and
        /// calls none of them here.
        /// </summary>
        public LoginManager(IOfflineSyncManager offlineSyncManager,
                            IExhibitorService exhibitorService,
                            ISpeakerService speakerService,
                            ISeminarService seminarService,
                            IEventInfoService eventInfoService,
                            IFloorPlanService floorPlanService,
                            IPushNotificationProvider pushNotificationProvider,
                            IPushNotificationService pushNotificationService,
                            IInvoiceService invoiceService,
                            ITagService tagService,
                            ISeminarTrackService seminarTrackService,
                            IVenueDataGroupService venueDataGroupService,
                            ISeminarTheatreService seminarTheatreService,
                            IMenuService menuService)
        {
            _offlineSyncManager = offlineSyncManager;
            _exhibitorService = exhibitorService;
            _speakerService = speakerService;
            _seminarService = seminarService;
            _eventInfoService = eventInfoService;
            _floorPlanService = floorPlanService;
            _pushNotificationProvider = pushNotificationProvider;
            _pushNotificationService = pushNotificationService;
            _invoiceService = invoiceService;
            _tagService = tagService;
            _seminarTrackService = seminarTrackService;
            _venueDataGroupService = venueDataGroupService;
            _seminarTheatreService = seminarTheatreService;
            _menuService = menuService;
        }

        /// <summary>
        /// The indicator must not be null, because its SetMessage is called before any other work.
        /// An exception from any awaited step ends Login early, so later entities stay unsynced and
        /// push registration never happens.
        /// </summary>
        public async Task Login(IIndicator indicator)
        {
            indicator.SetMessage(AppResource.LoginRegistration_CreatingDatabase);

            // Tables are dropped on the shared ConnectionManager connection, which discards rows
            // stored by an earlier login.
            var connection = ConnectionManager.Connection;
            // Dropping each table first means the later create calls always build fresh, empty
            // tables from the current DTO definitions, instead of keeping an existing table as it
            // was.
            await connection.DropTableAsync<Model.Exhibitor.ExhibitorDTO>();
            await connection.DropTableAsync<Model.Speaker.SpeakerDTO>();
            await connection.DropTableAsync<Model.Seminar.SeminarDTO>();
            await connection.DropTableAsync<Model.Seminar.SeminarSpeakerDTO>();
            await connection.DropTableAsync<Model.EventInfo.EventInfoDTO>();
            await connection.DropTableAsync<Model.PushNotifications.PushNotification>();
            await connection.DropTableAsync<Model.Invoice.InvoiceDTO>();
            await connection.DropTableAsync<Model.Tag.TagDTO>();
            await connection.DropTableAsync<Model.Seminar.SeminarTrackDTO>();
            await connection.DropTableAsync<Model.VenueDataGroup.VenueDataGroupDTO>();
            await connection.DropTableAsync<Model.Menu.MenuItemDTO>();

            //CreateTable does nothing if the table already exists
            await connection.CreateTableAsync<Model.Exhibitor.ExhibitorDTO>();
            await connection.CreateTableAsync<Model.Seminar.SeminarDTO>();
            await connection.CreateTableAsync<Model.Speaker.SpeakerDTO>();
            await connection.CreateTableAsync<Model.Seminar.SeminarSpeakerDTO>();
            await connection.CreateTableAsync<Model.EventInfo.EventInfoDTO>();
            await connection.CreateTableAsync<Model.PushNotifications.PushNotification>();
            await connection.CreateTableAsync<Model.Invoice.InvoiceDTO>();
            await connection.CreateTableAsync<Model.Tag.TagDTO>();
            await connection.CreateTableAsync<Model.Seminar.SeminarTrackDTO>();
            await connection.CreateTableAsync<Model.VenueDataGroup.VenueDataGroupDTO>();
            await connection.CreateTableAsync<Model.Menu.MenuItemDTO>();

            indicator.SetMessage(AppResource.LoginRegistration_DownloadingExhibitors);
            // Each SyncEntities call finishes before the next message is set, so the indicator
            // text matches the step in progress.
            await _offlineSyncManager.SyncEntities(_exhibitorService);
            indicator.SetMessage(AppResource.LoginRegistration_DownloadingSeminars);
            await _offlineSyncManager.SyncEntities(_seminarService);
            indicator.SetMessage(AppResource.LoginRegistration_DownloadingSpeakers);
            await _offlineSyncManager.SyncEntities(_speakerService);
            indicator.SetMessage(AppResource.LoginRegistration_DownloadingFavourites);
            // Favourites are fetched by the exhibitor service itself rather than through the sync
            // manager, and only after the exhibitor entities have been synced.
            await _exhibitorService.DownloadFavouriteExhibitors();
            indicator.SetMessage(AppResource.LoginRegistration_DownloadingEventInfo);
            await _offlineSyncManager.SyncEntities(_eventInfoService);
            indicator.SetMessage(AppResource.LoginRegistration_DownloadingNotification);
            await _offlineSyncManager.SyncEntities(_pushNotificationService);
            indicator.SetMessage(AppResource.LoginRegistration_DownloadingFloorPlan);
            await _offlineSyncManager.SyncEntities(_floorPlanService);
            indicator.SetMessage(AppResource.LoginRegistration_DownloadingDocuments);
            await _offlineSyncManager.SyncEntities(_invoiceService);
            indicator.SetMessage(AppResource.LoginRegistration_DownloadingSeminarTracks);
            await _offlineSyncManager.SyncEntities(_seminarTrackService);
            indicator.SetMessage(AppResource.LoginRegistration_DownloadingSeminarTheaters);
            await _offlineSyncManager.SyncEntities(_seminarTheatreService);
            indicator.SetMessage(AppResource.LoginRegistration_DownloadEventData);
            await _offlineSyncManager.SyncEntities(_venueDataGroupService);
            // The menu sync shares the event-data message, so the indicator text does not change
            // between these two calls.
            await _offlineSyncManager.SyncEntities(_menuService);
            // The message switches to a general loading text because no further download step
            // follows.
            indicator.SetMessage(AppResource.Global_Loading);
            // RegisterForPushNotification is not awaited, so Login completes as soon as this call
            // returns.
            _pushNotificationProvider.RegisterForPushNotification();
        }
    }
}
