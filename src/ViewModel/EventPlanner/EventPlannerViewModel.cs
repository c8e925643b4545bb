/*
 * Builds a day-by-day agenda that merges the user's meetings and booked seminars for the current
 * event, and opens the details page for any entry. On load or refresh, LoadJourneyPlannerRecords
 * checks connectivity and fetches both lists. CreateJourneyPlannerList turns them into records
 * with a day number counted from the event date. The records are then filtered, sorted by time of
 * day, grouped by day and published through the bound collection. The command handler uses each
 * record's Type and Id to fetch the seminar or meeting again before navigating.
 */
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Interfaces;
using RenreLia.Model.EventPlanner;
using RenreLia.Model.Meetup;
using RenreLia.Model.Seminar;
using RenreLia.Resources;
using RenreLia.Views.Meetup;
using RenreLia.Views.Program;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.EventPlanner
{
    public class EventPlannerViewModel : BaseViewModel
    {
        readonly ISeminarService _seminarService;
        readonly INavigationManager _navigationManager;
        readonly ISessionManager _sessionManager;
        readonly IMeetupService _meetupService;
        /// <summary>
        /// Backing field for the bound collection; the setter raises a change notification so the
        /// view can rebind when the whole collection is replaced.
        /// </summary>
        ObservableCollection<JourneyPlannerRecordsGroupedByDay> journeyPlannerRecordsGroupedByDay;

        public EventPlannerViewModel(IConfigurationService configurationService, ISeminarService seminarService, INavigationManager navigationManager, ISessionManager sessionManager, IMeetupService meetupService) : base(configurationService, sessionManager, true, true)
        {
            _seminarService = seminarService;
            _navigationManager = navigationManager;
            _sessionManager = sessionManager;
            _meetupService = meetupService;

            OpenJourneyPlannerRecordCommand = new Command<JourneyPlannerRecord>(OpenJourneyPlannerRecord);

            // Created once here so the load method can clear and refill it in place without ever
            // reassigning it.
            JourneyPlannerRecordsGroupedByDay = new ObservableCollection<JourneyPlannerRecordsGroupedByDay>();
        }

        protected override async Task InitViewModel()
        {
            await LoadJourneyPlannerRecords();
        }

        #region PROPERTIES

        public ICommand OpenJourneyPlannerRecordCommand { get; }

        public ObservableCollection<JourneyPlannerRecordsGroupedByDay> JourneyPlannerRecordsGroupedByDay
        {
            get => journeyPlannerRecordsGroupedByDay;
            set
            {
                journeyPlannerRecordsGroupedByDay = value;
                OnPropertyChanged("JourneyPlannerRecordsGroupedByDay");
            }
        }

        #endregion

        #region COMMANDS

        /// <summary>
        /// Runs as the command handler, so it is async void and any exception thrown here is not
        /// returned to a caller; records of any other type are ignored.
        /// </summary>
        async void OpenJourneyPlannerRecord(JourneyPlannerRecord journeyPlannerItem)
        {
            switch (journeyPlannerItem.Type)
            {
                case EJourneyPlannerType.Seminar:
                    {
                        var seminar = await _seminarService.GetSeminar(journeyPlannerItem.Id);
                        await _navigationManager.Navigation.PushAsync(new SeminarDetails(seminar, true));
                        break;
                    }
                case EJourneyPlannerType.Meeting:
                    {
                        // Seminars are opened without this connectivity check, while meetings need
                        // the network to be fetched again.
                        if (!CrossConnectivity.Current.IsConnected)
                        {
                            await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                            return;
                        }
                        List<MeetingDTO> meetings = await _meetupService.GetAllMeetings();
                        // Meetings are looked up by re-fetching the full list and matching
                        // MeetingId, because the record keeps only the Id.
                        MeetingDTO selectedMeeting = meetings.Find(meeting => meeting.MeetingId == journeyPlannerItem.Id);

                        await _navigationManager.Navigation.PushAsync(new MeetingDetailsPage(selectedMeeting));
                        break;
                    }
                default:
                    break;

            }
        }

        #endregion

        #region METHODS

        public async Task LoadJourneyPlannerRecords()
        {
            // When offline, the no-connection page replaces this page on the navigation stack, so
            // going back skips the empty planner.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
                return;
            }

            // Cleared before the busy indicator appears and again after fetching, so the list
            // stays empty while the load is in progress.
            JourneyPlannerRecordsGroupedByDay.Clear();

            CustomActivityIndicator activityIndicator = new CustomActivityIndicator(AppResource.Global_Loading);

            try
            {
                // The finally block disposes the indicator even if either service call throws.
                await activityIndicator.Show();

                List<MeetingDTO> meetings = (await _meetupService.GetAllMeetings()).OrderBy(meeting => meeting.StartTime).ToList();
                List<EventRegistrationSeminarBookingDTO> seminars = await _seminarService.GetAllSeminarBookings();
                List<JourneyPlannerRecord> journeyPlanner = CreateJourneyPlannerList(meetings, seminars);

                JourneyPlannerRecordsGroupedByDay.Clear();

                // Declined meetings are left out. Sorting by time of day before grouping keeps
                // each day's records in time order, because GroupBy preserves source order within
                // each group. The groups are then sorted by day number.
                var recordsGroupedByDay = journeyPlanner.FindAll(journeyPlannerItem => journeyPlannerItem.Status != EMeetingParticipantStatus.DECLINED).OrderBy(journeyPlannerItem => journeyPlannerItem.StartDate.TimeOfDay).GroupBy(journeyPlannerItem => journeyPlannerItem.Day).ToList().OrderBy(z => z.Key);

                foreach (var item in recordsGroupedByDay)
                {

                    var planRecordsGroupedByDay = new JourneyPlannerRecordsGroupedByDay(item.Key);

                    foreach (var record in item)
                    {
                        planRecordsGroupedByDay.Add(record);
                    }

                    // Day 1 maps to the event date itself, so day 3 is shown as the event date
                    // plus two days.
                    planRecordsGroupedByDay.FullDate = _sessionManager.Event.Date.AddDays(planRecordsGroupedByDay.DayNumber - 1).ToString("dddd, dd MMMM yyyy");

                    // Each group has at least one record, so First and Last exist; in a one-record
                    // group both flags land on the same record.
                    planRecordsGroupedByDay.Last().IsLast = true;
                    planRecordsGroupedByDay.First().IsFirst = true;

                    JourneyPlannerRecordsGroupedByDay.Add(planRecordsGroupedByDay);
                }

                meetings = null;
            }
            finally
            {
                activityIndicator?.Dispose();
            }

            activityIndicator = null;
        }

        List<JourneyPlannerRecord> CreateJourneyPlannerList(List<MeetingDTO> meetings, List<EventRegistrationSeminarBookingDTO> seminars)
        {
            List<JourneyPlannerRecord> journeyPlanner = new List<JourneyPlannerRecord>();

            foreach (MeetingDTO meeting in meetings)
            {
                // Adding a day makes the whole-day difference 1-based. For example, with an event
                // date of the 10th at midnight, a meeting on the 11th at 09:00 gives 2 days 9
                // hours, so Day is 2. This matches the seminar formula below.
                TimeSpan ts = meeting.StartTime.AddDays(1) - _sessionManager.Event.Date;

                journeyPlanner.Add(new JourneyPlannerRecord()
                {
                    Name = AppResource.Global_Meeting,
                    Description = AppResource.Global_Details,
                    Type = EJourneyPlannerType.Meeting,
                    Status = meeting.Status,
                    StartDate = DateTime.Today + new TimeSpan(meeting.StartTime.Hour, meeting.StartTime.Minute, meeting.StartTime.Second),
                    EndDate = DateTime.Today + new TimeSpan(meeting.EndTime.Hour, meeting.EndTime.Minute, meeting.EndTime.Second),
                    Day = ts.Days,
                    Id = meeting.MeetingId
                });
            }

            foreach (EventRegistrationSeminarBookingDTO seminar in seminars)
            {
                journeyPlanner.Add(new JourneyPlannerRecord()
                {
                    Name = seminar.Name,
                    Description = seminar.TrackName,
                    Type = EJourneyPlannerType.Seminar,
                    StartDate = seminar.StartDate,
                    EndDate = seminar.EndDate,
                    Day = (int)(seminar.StartDate.Date - _sessionManager.Event.Date.Date).TotalDays + 1,
                    Id = seminar.Id
                });
            }

            return journeyPlanner;
        }

        /// <summary>
        /// Pull-to-refresh runs the same full reload, including the connectivity check.
        /// </summary>
        public override async Task OnRefreshRequest()
        {
            await LoadJourneyPlannerRecords();
        }

        #endregion

    }
}
