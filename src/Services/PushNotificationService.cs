/*
 * Keeps a local store of received push notifications in step with the server and reacts when the
 * user opens one. Incoming messages are saved with the current time. DownloadRecords pulls the
 * venue's notifications over REST and saves those whose message text isn't already stored.
 * GetDbPushNotifications returns the stored ones newest first. Opening a notification routes by
 * session state: without a registration the app goes to login, otherwise to a poll, an external
 * link or the notification list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.PushNotifications;
using RenreLia.Views.Login;
using RenreLia.Views.PushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenreLia.Services
{
    public class PushNotificationService : IPushNotificationService, IOfflineService
    {
        private readonly IRepository<PushNotification> _pushNotificationRepository;
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;
        private readonly INavigationManager _navigationManager;

        public PushNotificationService(IRepository<PushNotification> pushNotificationRepository, IRestApiClient restApiClient, ISessionManager sessionManager, INavigationManager navigationManager)
        {
            _pushNotificationRepository = pushNotificationRepository;
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
            _navigationManager = navigationManager;
        }

        public async Task SavePushNotification(string message)
        {
            // Date is the local time of saving rather than a time carried by the notification, and
            // GetDbPushNotifications sorts on it.
            var notification = new PushNotification(){Message = message, Date = DateTime.Now};
            await _pushNotificationRepository.Save(notification);
        }

        public async Task<List<PushNotification>> GetDbPushNotifications()
        {
            var dbNotifications = await _pushNotificationRepository.GetAll();
            return dbNotifications.OrderByDescending(p => p.Date).ToList();
        }

        public async Task<DateTime?> GetLastSyncDate()
        {
            return DateTime.Now;
        }

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            // Duplicates are detected by exact Message text only, so a server notification whose
            // text matches any stored one is skipped.
            var localNotificationsMessages = (await _pushNotificationRepository.GetAll()).Select(p => p.Message);

            // Without a venue in the session no request is made and the local store is left
            // unchanged.
            if (_sessionManager.VenueId != null)
            {
                var notificationsResponse = await _restApiClient.GetAsync<List<PushNotification>>(string.Format("PushNotification/GetAll?venueId={0}", _sessionManager.VenueId.Value), ERestServiceType.QueryService);
                // A null response becomes an empty sequence, so nothing is saved instead of
                // throwing.
                var notifications = notificationsResponse?.Where(notification => !localNotificationsMessages.Contains(notification.Message)) ??
                                Enumerable.Empty<PushNotification>();

                foreach (var pushNotification in notifications)
                {
                    await _pushNotificationRepository.Save(pushNotification);
                }
            }
        }

        public async Task HandlePushNotificationOpened(string clickAction, string link)
        {

            if (_sessionManager.Registration != null)
            {
                // A click action of exactly "1" wins over any link and opens the poll page.
                if (!string.IsNullOrEmpty(clickAction) && clickAction == "1")
                {
                    _navigationManager.SetNewDetailPage(new Views.Poll.PollPage(), "");
                }
                else if (!string.IsNullOrEmpty(link))
                {
                    // A link ending in '=' gets the registration id appended, e.g. "...?id="
                    // becomes "...?id=42" for registration id 42.
                    if (link.EndsWith("=", StringComparison.Ordinal))
                        link += _sessionManager.Registration.RegistrationId.ToString();
                    await Browser.OpenAsync(new Uri(link), BrowserLaunchMode.SystemPreferred);
                }
                else
                {
                    _navigationManager.SetNewDetailPage(new PushNotificationPage(), "");
                }
            }
            else
            {
                // With no registration the whole main page is replaced by a login page inside a
                // navigation stack, whatever the click action or link.
                Application.Current.MainPage = new NavigationPage(new LoginRegistrationPage());
            }
        }
    }
}
