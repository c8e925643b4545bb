/*
 * Backs the community topic list. InitViewModel sends the user to a no-connection page when
 * offline. Otherwise it loads topics ordered by latest activity, flags the ones the current
 * registration created, and fetches whether a new topic may be created, plus the message to show
 * when it can't. Refresh repeats the load without the permission check, and RefreshCommand runs it
 * and then clears IsRefreshing. Every bindable property raises a change notification so the page
 * updates.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Infrastructure.Helpers;
using RenreLia.Interfaces;
using RenreLia.Model.Community;
using RenreLia.Resources;
using RenreLia.Views.Community;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Community {
    public class CommunityViewModel : BaseViewModel {
        private readonly INavigationManager _navigationManager;
        private readonly ICommunityService _communityService;
        private readonly ISessionManager _sessionManager;
        private ContentView _emptyView;
        private string _createTopicDisabledMessage;
        private bool isRefreshing;
        private bool _canCreateTopic;

        public ICommand RefreshCommand { get; }
        public ICommand AddTopicCommand { get; }

        public ObservableCollection<TopicDTO> Topics { get; set; }

        public CommunityViewModel(IConfigurationService configurationService, ISessionManager sessionManager, INavigationManager navigationManager, ICommunityService communityService)
            : base(configurationService, sessionManager, true, true) {
            _navigationManager = navigationManager;
            _communityService = communityService;
            _sessionManager = sessionManager;
            Topics = new ObservableCollection<TopicDTO>();
            AddTopicCommand = new Command(() => { _navigationManager.Navigation.PushAsync(new AddTopicPage()); });
            RefreshCommand = new Command(async () => await ExecuteRefreshCommand());
        }

        protected override async Task InitViewModel() {
            if (!CrossConnectivity.Current.IsConnected) {
                await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                // After NoWifiPage is pushed, the page beneath it is dropped from the stack and
                // loading stops, leaving Topics empty.
                _navigationManager.RemovePreviousPageFromNavigationStack();
                return;
            }
            var topics = await _communityService.GetCommunityTopics();
            // Activity date is the last comment date, or the creation date when there is none: a
            // topic created on day 1 with a comment on day 5 sorts above one created on day 3
            // without comments.
            Topics = new ObservableCollection<TopicDTO>(topics.OrderByDescending(topic => topic.LastCommentCreatedDate ?? topic.CreatedDate));
            CanCreateTopic = await _communityService.CanCreateCommunityWallTopic();
            foreach (var topic in Topics) {
                // Ownership compares each topic's creator id with the session registration id and
                // is set on the sorted copies.
                topic.IsOwner = topic.CreatedByRegistrationId == _sessionManager.Registration.RegistrationId;
            }
            // Topics is replaced rather than refilled, and its setter raises nothing, so the
            // binding is notified here.
            OnPropertyChanged("Topics");
            // The `as` cast yields null if the resource is not a ContentView, so no empty view
            // shows.
            EmptyView = Topics.Any() ? null : Application.Current.Resources["EmptyCollectionInfoView"] as ContentView;
            // Inserts the registration's badge type name into the localized message.
            CreateTopicDisabledMessage = string.Format(AppResource.Community_CreateTopicDisabled, _sessionManager.Registration.BadgeTypeName);
        }

        public async Task Refresh() {
            if (CrossConnectivity.Current.IsConnected) {
                var topics = await _communityService.GetCommunityTopics();
                Topics = new ObservableCollection<TopicDTO>(topics.OrderByDescending(topic => topic.LastCommentCreatedDate ?? topic.CreatedDate));
                foreach (var topic in Topics) {
                    topic.IsOwner = topic.CreatedByRegistrationId == _sessionManager.Registration.RegistrationId;
                }
                OnPropertyChanged("Topics");
            }
            // Runs even when offline, so the empty view reflects whatever Topics already held.
            EmptyView = Topics.Any() ? null : Application.Current.Resources["EmptyCollectionInfoView"] as ContentView;
        }

        public string CreateTopicDisabledMessage {
            get {
                return _createTopicDisabledMessage;
            }
            set {
                _createTopicDisabledMessage = value;
                OnPropertyChanged(nameof(CreateTopicDisabledMessage));
            }
        }

        public bool IsRefreshing {
            get {
                return isRefreshing;
            }
            set {
                isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        public bool CanCreateTopic {
            get {
                return _canCreateTopic;
            }
            set {
                _canCreateTopic = value;
                OnPropertyChanged(nameof(CanCreateTopic));
            }
        }

        async Task ExecuteRefreshCommand() {
            await Refresh();
            // Reset only after Refresh finishes; if Refresh throws, IsRefreshing stays true.
            IsRefreshing = false;
        }

        public ContentView EmptyView {
            get {
                return _emptyView;
            }
            set {
                _emptyView = value;
                OnPropertyChanged("EmptyView");
            }
        }
    }
}
