/*
 * A Xamarin.Forms view model for the attendee list. On initialization it checks connectivity,
 * loads the meeting-limit status and the full attendee list, and then either replaces the page
 * with a fallback page or fills Attendees. Each of the five filter setters reruns FilterAttendees,
 * which narrows the cached _allAttendees list and regroups the result by the first letter or digit
 * of each surname. ClearFiltersCommand resets the filters through those same setters.
 * NavigateToArrangeMeetingPage uses the limit status loaded at initialization to choose between
 * opening the meeting page and showing an alert.
 */
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Attendees;
using RenreLia.Model.Meetup;
using RenreLia.Resources;
using RenreLia.Views.Meetup.VisitorToVisitor;
using RenreLia.Views.Popups;
using MvvmHelpers;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Attendees
{
    public class AttendeesViewModel : BaseViewModel
    {
        private readonly IAttendeeService _attendeeService;
        private readonly INavigationManager _navigationManager;
        private readonly IMeetupService _meetupService;

        public AttendeesViewModel(IConfigurationService configurationService,
                                  ISessionManager sessionManager,
                                  IAttendeeService attendeeService,
                                  INavigationManager navigationManager,
                                  IMeetupService meetupService)
                                  : base(configurationService, sessionManager, true)
        {
            _attendeeService = attendeeService;
            _navigationManager = navigationManager;
            _meetupService = meetupService;

            // The chained assignment runs the setters right to left, from SelectedBadgeType to
            // Forename, and each one calls FilterAttendees. Clearing therefore regroups the list
            // five times, and only the last run sees every filter null.
            ClearFiltersCommand = new Command(() =>
            {
                Forename = Surname = JobTitle = Company = SelectedBadgeType = null;
            });

            // This instance is created only here. FilterAttendees clears and refills it rather
            // than replacing it, so bound views get collection-change events.
            Attendees = new ObservableCollection<Group<AttendeeDTO>>();
        }

        protected async override Task InitViewModel()
        {
            // Without a connection, the method pushes NoWifiPage, calls
            // RemovePreviousPageFromNavigationStack and returns before any data is loaded, so
            // IsInitialized stays false.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
                return;
            }

            RegistrationLimitStatusResponse isMeetingsLimitExceededResponse = await _meetupService.IsMeetingsLimitExceeded();
            IsLimitExceeded = isMeetingsLimitExceededResponse.IsLimitExceeded;

            // When the response carries no limit, MeetingsLimit keeps its previous value, which
            // starts at 0; it is read only by the alert text in NavigateToArrangeMeetingPage.
            if (isMeetingsLimitExceededResponse.MeetingsLimit.HasValue)
                MeetingsLimit = isMeetingsLimitExceededResponse.MeetingsLimit.Value;

            _allAttendees = await _attendeeService.GetAllAttendees();

            // Lists each distinct badge type once, in order of first appearance; for example,
            // badges A, B, A give A, B.
            BadgeTypes = _allAttendees.GroupBy(attendee => attendee.BadgeType)
                                      .Select(g => g.Key)
                                      .ToList();

            // An empty list takes the same push-then-remove path as the offline case, with
            // FunctionalityNotAvailablePage.
            if (_allAttendees.Count == 0)
            {
                await _navigationManager.Navigation.PushAsync(new FunctionalityNotAvailablePage(AppResource.Attendees_FunctionalityNotAvailable, AppResource.Home_Attendees));
                _navigationManager.RemovePreviousPageFromNavigationStack();
                return;
            }
                

            // No filter is set at this point unless a setter ran earlier, so the first run groups
            // every attendee.
            IsInitialized = true;
            FilterAttendees();
        }

        /// <summary>
        /// The unfiltered list returned by the service. FilterAttendees reads it as the starting
        /// point on every run and never modifies it.
        /// </summary>
        private List<AttendeeDTO> _allAttendees;

        private ObservableCollection<Group<AttendeeDTO>> _attendees;
        public ObservableCollection<Group<AttendeeDTO>> Attendees
        {
            get => _attendees;
            set
            {
                _attendees = value;
                OnPropertyChanged(nameof(Attendees));
            }
        }

        private List<string> _badgeTypes;
        public List<string> BadgeTypes
        {
            get => _badgeTypes;
            set
            {
                _badgeTypes = value;
                OnPropertyChanged(nameof(BadgeTypes));
            }
        }

        private bool _isInitialized;
        public bool IsInitialized
        {
            get => _isInitialized;
            set
            {
                _isInitialized = value;
                OnPropertyChanged(nameof(IsInitialized));
            }
        }

        private bool _isLimitExceeded;
        public bool IsLimitExceeded
        {
            get => _isLimitExceeded;
            set
            {
                _isLimitExceeded = value;
                OnPropertyChanged(nameof(IsLimitExceeded));
            }
        }

        private int _meetingsLimit;
        public int MeetingsLimit
        {
            get => _meetingsLimit;
            set
            {
                _meetingsLimit = value;
                OnPropertyChanged(nameof(MeetingsLimit));
            }
        }

        /// <summary>
        /// Each filter setter regroups the list before raising PropertyChanged, so the list is
        /// already updated when bindings see the new value.
        /// </summary>
        private string _forename;
        public string Forename
        {
            get => _forename;
            set
            {
                _forename = value;
                FilterAttendees();
                OnPropertyChanged(nameof(Forename));
            }
        }

        private string _surname;
        public string Surname
        {
            get => _surname;
            set
            {
                _surname = value;
                FilterAttendees();
                OnPropertyChanged(nameof(Surname));
            }
        }

        private string _jobTitle;
        public string JobTitle
        {
            get => _jobTitle;
            set
            {
                _jobTitle = value;
                FilterAttendees();
                OnPropertyChanged(nameof(JobTitle));
            }
        }

        private string _company;
        public string Company
        {
            get => _company;
            set
            {
                _company = value;
                FilterAttendees();
                OnPropertyChanged(nameof(Company));
            }
        }

        private string _selectedBadgeType;
        public string SelectedBadgeType
        {
            get => _selectedBadgeType;
            set
            {
                _selectedBadgeType = value;
                FilterAttendees();
                OnPropertyChanged(nameof(SelectedBadgeType));
            }
        }

        public ICommand ClearFiltersCommand { get; }

        public void FilterAttendees()
        {
            // Each active filter builds a new list with Where and ToList, so the filters combine
            // with AND and _allAttendees itself is never changed.
            List<AttendeeDTO> filteredAttendees = _allAttendees;

            // A null or empty filter is skipped. Matching is a case-insensitive substring test, so
            // "an" matches "Joanna". While a filter is active, attendees whose field is null are
            // dropped.
            if (!String.IsNullOrEmpty(Forename))
                filteredAttendees = filteredAttendees.Where(attendee => attendee.Forename != null && attendee.Forename.ToLower().Contains(Forename.ToLower()))
                                                     .ToList();

            if (!String.IsNullOrEmpty(Surname))
                filteredAttendees = filteredAttendees.Where(attendee => attendee.Surname != null && attendee.Surname.ToLower().Contains(Surname.ToLower()))
                                                     .ToList();

            if (!String.IsNullOrEmpty(Company))
                filteredAttendees = filteredAttendees.Where(attendee => attendee.Company != null && attendee.Company.ToLower().Contains(Company.ToLower()))
                                                     .ToList();

            if (!String.IsNullOrEmpty(JobTitle))
                filteredAttendees = filteredAttendees.Where(attendee => attendee.JobTitle != null && attendee.JobTitle.ToLower().Contains(JobTitle.ToLower()))
                                                     .ToList();

            // The badge filter uses the same substring test, so selecting "VIP" also matches a
            // type such as "VIP Guest".
            if (!String.IsNullOrEmpty(SelectedBadgeType))
                filteredAttendees = filteredAttendees.Where(attendee => attendee.BadgeType.ToLower().Contains(SelectedBadgeType.ToLower()))
                                                     .ToList();

            // The key is the first letter or digit of the upper-cased surname, so "o'Brien" goes
            // under 'O'. A surname with no letter or digit gets the default char '\0', which sorts
            // before every digit and letter. Groups are ordered by character code, so digit groups
            // come before letter groups.
            var attendeeGroups = filteredAttendees.GroupBy(attendee => attendee.Surname.ToUpper()
                                                .ToCharArray()
                                                .Where(w => Char.IsLetterOrDigit(w))
                                                .FirstOrDefault()).ToList()
                                                .OrderBy(z => z.Key);

            // Clearing and refilling the same collection raises one reset followed by one add per
            // group.
            Attendees.Clear();

            foreach (var g in attendeeGroups) {
                // Builds one group per key, with attendees kept in the order they appear in the
                // filtered list.
                var currentGroup = new Group<AttendeeDTO>(g.Key);

                foreach (var attendee in g)
                {
                    currentGroup.Add(attendee);
                }

                Attendees.Add(currentGroup);
            }
        }

        /// <summary>
        /// Uses the IsLimitExceeded value fetched in InitViewModel, which is not refreshed here.
        /// For example, with MeetingsLimit 5, the alert message is formatted with 5. As an async
        /// void method, its caller cannot await it or catch its exceptions.
        /// </summary>
        public async void NavigateToArrangeMeetingPage(AttendeeDTO attendeeDTO)
        {
            if (!IsLimitExceeded)
                await _navigationManager.Navigation.PushAsync(new ArrangeMeetingPage(attendeeDTO));
            else
            {
                await _navigationManager.CurrentPage.DisplayAlert(
                    AppResource.Attendees_LimitExceededTitle,
                    String.Format(AppResource.Attendees_LimitExceededMsg, MeetingsLimit),
                    AppResource.Global_OK);
            }
        }
    }
}
