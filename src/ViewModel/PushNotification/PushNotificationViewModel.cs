/*
 * Loads notifications from the local database and works out display fields for each: a truncated
 * message, whether it can expand, whether it is clickable, and a relative time. When online, init
 * and the refresh command sync first and then reload. The collection is replaced on each load, and
 * an empty-state view is set when nothing is stored. Tapping expands or collapses a long message
 * by putting the item back into the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model.PushNotificationType;
using RenreLia.Resources;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace RenreLia.ViewModel.PushNotification
{
    /// <summary>
    /// Lists the venue's notifications from the local database, newest first; long messages show
    /// truncated until tapped.
    /// </summary>
    public class PushNotificationViewModel : BaseViewModel
    {
        /// <summary>
        /// Messages longer than 100 characters show their first 100 plus "..." and become
        /// expandable. A 130-character message shows 100 characters and the ellipsis; one of
        /// exactly 100 stays whole and cannot expand.
        /// </summary>
        private const int MaxMessageLength = 100;
        private readonly IPushNotificationService _pushNotificationService;
        private readonly IOfflineSyncManager _offlineSyncManager;
        private bool isRefreshing;
        private ContentView _emptyView;

        public ICommand RefreshCommand { get; }
        public ObservableCollection<Model.PushNotifications.PushNotification> PushNotifications { get; set; }

        public PushNotificationViewModel(IPushNotificationService pushNotificationService, IOfflineSyncManager offlineSyncManager,
            IConfigurationService configurationService, ISessionManager sessionManager) : base(configurationService, sessionManager, true, true)
        {
            _pushNotificationService = pushNotificationService;
            _offlineSyncManager = offlineSyncManager;
            PushNotifications = new ObservableCollection<Model.PushNotifications.PushNotification>();
            RefreshCommand = new Command(async () => await ExecuteRefreshCommand());
        }

        protected override async Task InitViewModel()
        {
            await LoadFromDb();
        }

        /// <summary>
        /// Online, the notifications are synced from the server and the list is reloaded.
        /// </summary>
        protected override async Task AfterInitViewModel()
        {
            await Refresh();
        }

        public async Task Refresh()
        {
            // When offline, nothing happens and the list keeps its last load.
            if (CrossConnectivity.Current.IsConnected)
            {
                await _offlineSyncManager.SyncEntities(_pushNotificationService);
                // Reloads after the sync so the new records appear with their display fields
                // worked out.
                await LoadFromDb();
            }
        }

        private async Task LoadFromDb()
        {
            // The service returns them newest first.
            List<Model.PushNotifications.PushNotification> pushNotifications = await _pushNotificationService.GetDbPushNotifications();
            foreach (var pushNotification in pushNotifications)
            {
                // A null message counts as empty, so the length check and Substring never see
                // null.
                var message = pushNotification.Message ?? "";
                pushNotification.IsExpandable = message.Length > MaxMessageLength;
                pushNotification.MessageTruncated = pushNotification.IsExpandable ? message.Substring(0, MaxMessageLength) + "..." : message;
                // Clickable when there is a redirect URL or the click action is a poll; any other
                // click action id alone does not make it clickable.
                pushNotification.IsClickable = !string.IsNullOrEmpty(pushNotification.RedirectUrl)
                    || pushNotification.ClickActionId == (int)PushNotificationTypeDTO.Poll;
                // Worked out at load time, so the text changes only when the list is loaded again.
                pushNotification.TimeElapsed = GetTimeElapsed(pushNotification.Date);
            }
            // The collection is replaced and announced by name, because the PushNotifications
            // setter raises no change itself.
            PushNotifications = new ObservableCollection<Model.PushNotifications.PushNotification>(pushNotifications);
            OnPropertyChanged(nameof(PushNotifications));
            // The empty-state view comes from the app resources only when the list is empty, and
            // is cleared otherwise.
            EmptyView = !PushNotifications.Any() ? (ContentView)Application.Current.Resources["EmptyCollectionInfoView"] : null;
        }

        /// <summary>
        /// Recent items get relative text and older ones get a fixed date format.
        /// </summary>
        private static string GetTimeElapsed(DateTime date)
        {
            // Older than yesterday, or stamped later than this device's clock: the plain date.
            var elapsed = DateTime.Now - date;
            // At 10:00, a stamp from two days ago is before yesterday and shows as day/month/year
            // and time. A stamp a few minutes in the future gives a negative span and also shows
            // the plain date.
            if (elapsed < TimeSpan.Zero || date.Date < DateTime.Today.AddDays(-1))
                return date.ToString("dd/MM/yyyy HH:mm");
            // Under an hour shows whole minutes, truncated: 59.9 minutes shows 59, and 30 seconds
            // shows 0.
            if (elapsed.TotalHours < 1)
                return $"{(int)elapsed.TotalMinutes} {AppResource.PushNotifications_MinutesAgo}";
            // Today and at least an hour old shows whole hours: at 11:30, a stamp from 09:00 gives
            // 2.
            if (date.Date == DateTime.Today)
                return $"{(int)elapsed.TotalHours} {AppResource.PushNotifications_HoursAgo}";
            // Only yesterday's stamps at least an hour old get here. At 00:10, a stamp from 23:30
            // yesterday is 40 minutes old and has already returned minutes.
            return AppResource.PushNotifications_Yesterday;
        }

        /// <summary>
        /// Expands a truncated message or collapses it again; short messages stay as they are.
        /// </summary>
        public void HideOrExpandMessage(Model.PushNotifications.PushNotification pushNotification)
        {
            if (pushNotification == null || !pushNotification.IsExpandable)
                return;

            pushNotification.IsExpanded = !pushNotification.IsExpanded;
            // The notification raises no change itself, so it is put back in its place to redraw it.
            var index = PushNotifications.IndexOf(pushNotification);
            // A notification not found in the current collection is toggled but not redrawn.
            if (index >= 0)
                PushNotifications[index] = pushNotification;
        }

        public ContentView EmptyView
        {
            get { return _emptyView; }
            set
            {
                _emptyView = value;
                OnPropertyChanged("EmptyView");
            }
        }

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set
            {
                isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
        }

        private async Task ExecuteRefreshCommand()
        {
            await Refresh();
            // Clears IsRefreshing after the refresh, online or not, ending the refresh state bound
            // to it.
            IsRefreshing = false;
        }
    }
}
