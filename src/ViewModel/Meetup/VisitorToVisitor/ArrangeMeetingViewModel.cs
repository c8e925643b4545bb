/*
 * Drives the screen where a visitor proposes a meeting to another attendee on one day of the
 * event. The constructor fills Days with 1 up to the event's day count and presets a half-hour
 * slot that starts at the next full hour. InitViewModel then reads a local setting that decides
 * whether a location must be given now. InviteCommand runs InviteParticipant, which validates the
 * input, combines the chosen day with the start and end times, and sends the request to the meetup
 * service. It then replaces this screen with MeetupPage and shows a confirmation alert.
 */
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Interfaces;
using RenreLia.Model.Attendees;
using RenreLia.Model.Configuration;
using RenreLia.Resources;
using RenreLia.Views.Meetup;
using RenreLia.Views.Popups;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Meetup.VisitorToVisitor
{
    public class ArrangeMeetingViewModel : BaseViewModel
    {
        #region Members

        private readonly INavigationManager _navigationManager;
        private readonly IMeetupService _meetupService;
        private readonly ISessionManager _sessionManager;
        private readonly IConfigurationService _configurationService;

        private string _emptyLocation;
        private string _emptyDay;

        #endregion Members

        #region Properties

        public ICommand NavigateToAttendeesCommand { get; }
        public ICommand InviteCommand { get; }

        public AttendeeDTO Attendee { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get;set; }
        public List<int> Days { get; }
        public int SelectedDay { get; set; }

        public string EmptyLocation
        {
            get
            {
                return _emptyLocation;
            }
            set
            {
                _emptyLocation = value;
                OnPropertyChanged(nameof(EmptyLocation));
            }
        }
        public string EmptyDay
        {
            get
            {
                return _emptyDay;
            }
            set
            {
                _emptyDay = value;
                OnPropertyChanged(nameof(EmptyDay));
            }
        }

        #endregion Properties

        #region Constructor

        public ArrangeMeetingViewModel(IConfigurationService configurationService, ISessionManager sessionManager, INavigationManager navigationManager,IMeetupService meetupService) : base(configurationService, sessionManager)
        {
            _meetupService = meetupService;
            _navigationManager = navigationManager;
            _sessionManager = sessionManager;
            _configurationService = configurationService;

            NavigateToAttendeesCommand = new Command(() => { _navigationManager.Navigation.PopAsync(); });
            InviteCommand = new Command(InviteParticipant);

            // Example: at 14:40 the preset slot is 15:00 to 15:30. At 23:10 the hour wraps to 0,
            // giving 00:00 to 00:30. The minutes of the current time are dropped.
            var startTimeInHour = ((DateTime.Now.Hour + 1) % 24);
            var endMinute = 30;

            StartTime = new TimeSpan(startTimeInHour, 0, 0);
            EndTime = new TimeSpan(startTimeInHour,endMinute,0);

            // Day numbers start at 1, so SelectedDay's default of 0 means no day has been picked.
            Days = Enumerable.Range(1, _sessionManager.Event.Days).ToList();
        }
        

        #endregion Constructor
        protected override async Task InitViewModel()
        {
            await CheckSelectMeetingLocationWhenApproveMeetingSetting();
        }

        #region Methods

        private bool Validate()
        {
            // Both messages are cleared first, so errors fixed since the last attempt no longer
            // show.
            EmptyLocation = EmptyDay = null;

            var isValid = true;
            if (SelectedDay == 0)
            {
                isValid = false;
                EmptyDay = Resources.AppResource.ArrangeMeeting_DayRequired;
            }

            // Location is only required when the setting says it is not chosen later, at approval.
            if (!SelectMeetingLocationWhenApproveMeeting && string.IsNullOrEmpty(Location))
            {
                isValid = false;
                EmptyLocation = Resources.AppResource.ArrangeMeeting_LocalizationRequired;
            }

            // An end time that is not after the start fails validation but sets no message.
            if(StartTime >= EndTime)
            {
                isValid = false;
            }

            return isValid;
        }

        public async void InviteParticipant()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                if (Validate())
                {
                    // The saving indicator is disposed once the request finishes, before any
                    // navigation.
                    using (var activityIndicator = new CustomActivityIndicator(AppResource.Global_Saving))
                    {
                        await activityIndicator.Show();

                        // Day numbers are 1-based: day 1 is the event's Date itself, and day 3 is
                        // two days later. Only the hours and minutes of the chosen times are kept,
                        // with seconds set to 0.
                        var currentDate = _sessionManager.Event.Date.AddDays(SelectedDay-1);
                        var meetingStart = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, StartTime.Hours, StartTime.Minutes, 0);
                        var meetingEnd = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, EndTime.Hours, EndTime.Minutes, 0);


                        await _meetupService.CreateMeeting(Description, meetingStart, meetingEnd, Location, Attendee.RegistrationId);
                    }
                    // MeetupPage is pushed and then the previous entry is removed, so the arrange
                    // screen is replaced rather than left on the stack.
                    await _navigationManager.Navigation.PushAsync(new MeetupPage());
                    _navigationManager.RemovePreviousPageFromNavigationStack();
                    // The alert text depends on the location setting; when a location was required
                    // here, the alert has an empty message.
                    if (SelectMeetingLocationWhenApproveMeeting)
                    {
                        _navigationManager.CurrentPage.DisplayAlert(AppResource.ArrangeMeeting_RequestSentPopupTitle, AppResource.ArrangeMeeting_RequestSentToVisitorPopupMessage, AppResource.Global_OK);
                    }
                    else
                    {
                        _navigationManager.CurrentPage.DisplayAlert(AppResource.ArrangeMeeting_RequestSentPopupTitle, string.Empty, AppResource.Global_OK);
                    }


                }
            }
            else
            {
                await PopupNavigation.PushAsync(new NoWifiPopup());
            }
        }

        /// <summary>
        /// Starts as true until InitViewModel replaces it, so a Validate run before then does not
        /// require a location.
        /// </summary>
        public bool SelectMeetingLocationWhenApproveMeeting
        {
            get; set;
        } = true;

        private async Task CheckSelectMeetingLocationWhenApproveMeetingSetting()
        {
            // A missing setting, read as null, counts as false, which makes the location required
            // on this screen.
            SelectMeetingLocationWhenApproveMeeting = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.SelectMeetingLocationWhenApproveMeeting) ?? false;

            // Raised by hand because the auto-property setter does not notify the view.
            OnPropertyChanged(nameof(SelectMeetingLocationWhenApproveMeeting));
        }
        #endregion Methods

    }
}
