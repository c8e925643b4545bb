/*
 * Loads the user's meetings from the meetup service, sorts them by start time into a private
 * master list, and shows them through a bound observable collection. Filter commands rebuild that
 * collection from the master list by participant status. Initialization first checks connectivity;
 * when offline it pushes a no-connection page and removes the previous page instead of loading.
 * Pull-to-refresh and the base refresh request both reload, and the base refresh request also asks
 * the parent meetup page to switch back to all meetings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Interfaces;
using RenreLia.Model.Meetup;
using RenreLia.Views.Meetup;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RenreLia.ViewModel.Meetup
{
    public class MeetupViewModel : BaseViewModel
    {
        /// <summary>
        /// This master list is null until the first LoadMeetings completes, so before then each
        /// filter command only clears Meetings.
        /// </summary>
        private List<MeetingDTO> _allMeetings;
        private List<MeetingDTO> _meetings;
        public ObservableCollection<MeetingDTO> Meetings { get; set; }

        private readonly IMeetupService _meetupService;
        private readonly INavigationManager _navigationManager;

        public ICommand SelectAllMeetingsCommand { get; }

        public ICommand SelectAcceptedMeetingsCommand { get; }

        public ICommand SelectUnreadMeetingsCommand { get; }

        public ICommand SelectCanceledMeetingsCommand { get; }

        public ICommand RefreshCommand { get; }

        private bool isRefreshing;



        public MeetupViewModel(ISessionManager sessionManager, IConfigurationService configurationService,
            IMeetupService meetupService, INavigationManager navigationManager) :
            base(configurationService, sessionManager, true, true)
        {
            Meetings = new ObservableCollection<MeetingDTO>();
            _meetupService = meetupService;
            _navigationManager = navigationManager;
            SelectAllMeetingsCommand = new Command(() =>
            {
                Meetings.Clear();
                _allMeetings?.ForEach(z =>
                {
                    Meetings.Add(z);
                });
            });
            // The filters map Accepted to ACCEPTED, Unread to PENDING and Canceled to DECLINED,
            // and FindAll keeps the master list's start-time order.
            SelectAcceptedMeetingsCommand = new Command(() =>
            {
                Meetings.Clear();
                _allMeetings?.FindAll(meeting => meeting.Status == EMeetingParticipantStatus.ACCEPTED).ForEach(z =>
                {
                    Meetings.Add(z);
                });
            });
            SelectUnreadMeetingsCommand = new Command(() =>
            {
                Meetings.Clear();
                _allMeetings?.FindAll(meeting => meeting.Status == EMeetingParticipantStatus.PENDING).ForEach(z =>
                {
                    Meetings.Add(z);
                });
            });
            SelectCanceledMeetingsCommand = new Command(() =>
            {
                Meetings.Clear();
                _allMeetings?.FindAll(meeting => meeting.Status == EMeetingParticipantStatus.DECLINED).ForEach(z =>
                {
                    Meetings.Add(z);
                });
            });
            RefreshCommand = new Command(ExecuteRefreshCommand);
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

        /// <summary>
        /// The method is async void because Command takes a plain Action, and clearing IsRefreshing
        /// after the load stops the bound refresh indicator.
        /// </summary>
        async void ExecuteRefreshCommand()
        {
            await LoadMeetings();
            IsRefreshing = false;
        }

        protected override async Task InitViewModel()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                // With the previous page dropped from the stack, going back from the no-connection
                // page skips this view.
                _navigationManager.RemovePreviousPageFromNavigationStack();
                return;
            }

            await LoadMeetings();
        }

        private ContentView _emptyView;

        public ContentView EmptyView
        {
            get => _emptyView;
            set
            {
                _emptyView = value;
                OnPropertyChanged("EmptyView");
            }
        }

        public override async Task OnRefreshRequest()
        {
            await LoadMeetings();
            // The cast yields null unless the parent page is a MeetupPage, and then no tab reset
            // happens.
            var page = _navigationManager.ParentPage as MeetupPage;
            page?.AllMeetingsTapped(null, null);
        }


        public async Task LoadMeetings()
        {
            var meetings = await _meetupService.GetAllMeetings();

            // Meetings are sorted ascending, so a 09:00 meeting lists before an 11:00 meeting.
            _allMeetings = meetings.OrderBy(meeting => meeting.StartTime).ToList();

            // The bound collection is emptied and refilled one item at a time, so the view gets a
            // reset followed by one add per meeting.
            Meetings.Clear();
            _allMeetings.ForEach(z =>
            {
                Meetings.Add(z);
            });

            // The empty view is chosen only here from the full list, so a filter that matches
            // nothing does not show it.
            EmptyView = !Meetings.Any()
                ? (ContentView)Application.Current.Resources["EmptyCollectionInfoView"]
                : null;
        }
    }
}
