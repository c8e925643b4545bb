/*
 * View model for a seminar details screen: it holds the seminar, its speakers and rating, and
 * backs the commands to book, unbook, book by external link and rate. InitViewModel reads the
 * in-app booking setting and queries booking status from the seminar service only when the device
 * is online and that setting is on. The query fills four shared booking flags, and the view binds
 * to properties derived from them. Adding or removing a booking reruns the same status check so
 * the flags refresh. Seminar must be set before most members run, since they read its Id, Profile
 * or SpeakersIds.
 */
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Interfaces;
using RenreLia.Model.Configuration;
using RenreLia.Model.Rating;
using RenreLia.Model.Seminar;
using RenreLia.Model.Speaker;
using RenreLia.Model.Tracking;
using RenreLia.Resources;
using RenreLia.Views.Popups;
using RenreLia.Views.Program;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Programme
{
    public class SeminarDetailsViewModel : BaseViewModel
    {
        private readonly IRepository<SpeakerDTO> _speakerRepository;
        private readonly INavigationManager _navigationManager;
        private readonly ITrackingService _trackingService;
        private readonly ISeminarService _seminarService;
        private readonly IConfigurationService _configurationService;
        private readonly ISeminarTrackService _seminarTrackService;

        private SeminarDTO _seminar;
        private List<SpeakerDTO> _speakers;

        private int _rating;
        private bool _isSeminarFullyBooked;
        private bool _isSeminarBookingExistsForRegistration;
        /// <summary>
        /// Set to true by AddSeminar just before the status check, so the check can tell a booking
        /// made on this screen from one that already existed.
        /// </summary>
        private bool _isSeminarBookingAddedNow;
        private bool _isRegistrationSeminarBookingsLimitExceeded;

        /// <summary>
        /// Written only by CheckInternetAccessAndEnableSeminarBookingFromAppSetting; its change
        /// notice is raised from the status check, not from this setter.
        /// </summary>
        public bool HasInternetAccessAndEnableSeminarBookingFromApp { get; set; }
        public bool IsEnabledSessionRating { get; set; }

        public SeminarDetailsViewModel(
            IRepository<SpeakerDTO> speakerRepository,
            INavigationManager navigationManager,
            ITrackingService trackingService,
            ISeminarService seminarService,
            IConfigurationService configurationService,
            ISessionManager sessionManager,
            ISeminarTrackService seminarTrackService)
            : base(configurationService, sessionManager, true, true)
        {
            _speakerRepository = speakerRepository;
            _navigationManager = navigationManager;
            _trackingService = trackingService;
            _seminarService = seminarService;
            _configurationService = configurationService;
            _seminarTrackService = seminarTrackService;

            OpenReviewCommand = new Command(OpenReview);
            AddSeminarCommand = new Command(AddSeminar);
            RemoveSeminarCommand = new Command(RemoveSeminar);
            AddSeminarBySeminarBookingUrlCommand = new Command(AddSeminarBySeminarBookingUrl);
        }

        protected override async Task InitViewModel()
        {
            // Cleared on each init so a booking made on an earlier visit is not shown as just
            // added.
            _isSeminarBookingAddedNow = false;
            await CheckInternetAccessAndEnableSeminarBookingFromAppSetting();

            // Booking status is fetched only when online with in-app booking enabled; otherwise
            // every booking flag keeps its current value.
            if (HasInternetAccessAndEnableSeminarBookingFromApp)
            {
                await CheckIfSeminarBookingExistForEventRegistrationAndIfSeminarIsFullyBooked();
            }

            // A missing setting (null) leaves session rating enabled.
            IsEnabledSessionRating = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.EnableSessionRating) ?? true;
            OnPropertyChanged(nameof(IsEnabledSessionRating));
        }

        private void AddSeminarBySeminarBookingUrl()
        {
            // UriBuilder adds the http scheme when the stored booking URL has none.
            Device.OpenUri(new UriBuilder(Seminar.SeminarBookingUrl).Uri);
        }

        private async void AddSeminar()
        {
            // Offline: the popup is shown without awaiting it, and nothing is booked.
            if (!CrossConnectivity.Current.IsConnected)
            {
                _ = PopupNavigation.PushAsync(new NoWifiPopup(), true);
                return;
            }

            var tracksToBook = new List<SimpleSeminarTrackDTO>();

            // This first indicator covers only the prerequisite lookup and is disposed before the
            // alert can appear, so it never stays over the dialog.
            using (var loadingIndicator = new CustomActivityIndicator(AppResource.Global_Loading))
            {
                await loadingIndicator.Show();

                var plannerSelected = await _configurationService.GetLocalSettingValue(ESettingType.SeminarPlanner);
                // The stored planner setting must be integer text; otherwise int.Parse throws
                // inside this async void handler.
                tracksToBook = await _seminarService.GetSeminarTracksToBookBeforeBookingSeminar(Seminar.Id, int.Parse(plannerSelected));
            }

            // An empty list means no track minimums block this seminar, so it is booked directly.
            if (!tracksToBook.Any())
            {
                using (var loadingIndicator = new CustomActivityIndicator(AppResource.Global_Loading))
                {
                    await loadingIndicator.Show();
                    await _seminarService.AddSeminarBooking(Seminar.Id);

                    // Set before the check so the confirmed booking lands in
                    // IsSeminarBookingAddedNow rather than IsSeminarBookingExistsForRegistration.
                    _isSeminarBookingAddedNow = true;
                    await CheckIfSeminarBookingExistForEventRegistrationAndIfSeminarIsFullyBooked();
                }
            }
            else
            {
                string fromTrackResource = AppResource.AddBooking_NoSeminarsFromTrack;
                // Each track fills the resource format with its MinBookingsForRegistration as the
                // first argument and its Name as the second, and the results are joined with ", ".
                string fromTracks = string.Join(", ", tracksToBook.Select(t => string.Format(fromTrackResource, t.MinBookingsForRegistration, t.Name)));
                string message = AppResource.AddBooking_SelectFromTracksFirstMessage;
                message = string.Format(message, fromTracks);

                bool onYesAddingSeminarBooking = await _navigationManager.CurrentPage.DisplayAlert(
                    "",
                    message,
                    AppResource.Global_Yes,
                    AppResource.Global_No);

                if (onYesAddingSeminarBooking)
                {
                    // The service returns only simple track data, so the matching full tracks are
                    // looked up by Id in the local store before SeminarPage opens with them.
                    var tracks = await _seminarTrackService.GetDbTracks();
                    var tracksIdsToFilter = tracksToBook.Select(t => t.Id).ToList();

                    var filteredTracks = tracks.Where(t => tracksIdsToFilter.Contains(t.Id)).ToList();
                    await _navigationManager.Navigation.PushAsync(new SeminarPage(filteredTracks));
                }
            }
        }

        private async void RemoveSeminar()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                _ = PopupNavigation.PushAsync(new NoWifiPopup(), true);
                return;
            }

            using (var loadingIndicator = new CustomActivityIndicator(AppResource.Global_Loading))
            {
                await loadingIndicator.Show();

                // No added-now flag is set here, so the check sets both booking flags false once
                // the server no longer reports the booking.
                await _seminarService.RemoveSeminarBooking(Seminar.Id);
                await CheckIfSeminarBookingExistForEventRegistrationAndIfSeminarIsFullyBooked();

                OnPropertyChanged(nameof(IsSeminarBookingAllowed));
            }
        }

        public SeminarDTO Seminar
        {
            get => _seminar;
            set
            {
                _seminar = value;
                // The rating comes from the seminar's profile, and a null rating becomes 0. The
                // assigned value must not be null because its Profile is read.
                Rating = value.Profile.Rating.GetValueOrDefault();
                OnPropertyChanged(nameof(Seminar));
            }
        }

        public List<SpeakerDTO> Speakers
        {
            get => _speakers;
            set
            {
                _speakers = value;
                OnPropertyChanged(nameof(Speakers));
            }
        }

        public int Rating
        {
            get => _rating;
            set
            {
                _rating = value;
                OnPropertyChanged(nameof(Rating));
            }
        }

        public ICommand OpenReviewCommand { get; }
        public ICommand AddSeminarCommand { get; }
        public ICommand AddSeminarBySeminarBookingUrlCommand { get; }
        public ICommand RemoveSeminarCommand { get; }

        private async void OpenReview()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await _navigationManager.CurrentPage.DisplayAlert(
                    AppResource.Global_Offline,
                    AppResource.Rate_CannotRateOffline,
                    AppResource.Global_OK);
                return;
            }

            // The current Rating is passed so the rating popup opens with the existing score.
            await PopupNavigation.PushAsync(new RatePage(ERateType.Seminar, _seminar.Profile, Rating), true);
        }

        public async void InitializeSpeakers()
        {
            // async void, so callers cannot await it: Speakers changes and raises its notice when
            // the query ends. It needs _seminar set first.
            Speakers = await _speakerRepository.WhereAsync(x => _seminar.SpeakersIds.Contains(x.Id));
        }

        public bool IsSeminarFullyBooked
        {
            get => _isSeminarFullyBooked;
            set
            {
                _isSeminarFullyBooked = value;
                OnPropertyChanged(nameof(IsSeminarFullyBooked));
            }
        }

        public bool IsSeminarBookingAddedNow
        {
            get => _isSeminarBookingAddedNow;
            set
            {
                _isSeminarBookingAddedNow = value;
                OnPropertyChanged(nameof(IsSeminarBookingAddedNow));
            }
        }

        public bool IsRegistrationSeminarBookingsLimitExceeded
        {
            get => _isRegistrationSeminarBookingsLimitExceeded;
            set
            {
                _isRegistrationSeminarBookingsLimitExceeded = value;
                OnPropertyChanged(nameof(IsRegistrationSeminarBookingsLimitExceeded));
            }
        }

        public bool IsSeminarBookingExistsForRegistration
        {
            get => _isSeminarBookingExistsForRegistration;
            set
            {
                _isSeminarBookingExistsForRegistration = value;
                OnPropertyChanged(nameof(IsSeminarBookingExistsForRegistration));
            }
        }

        /// <summary>
        /// True only for a full seminar the registration has not booked, while the booking limit is
        /// not reached; e.g. full, not booked, under limit gives true.
        /// </summary>
        public bool IsSeminarFullyBookedAndSeminarRegistrationNotExists =>
            IsSeminarFullyBooked &&
            !IsSeminarBookingAddedNow &&
            !IsSeminarBookingExistsForRegistration &&
            !IsRegistrationSeminarBookingsLimitExceeded;

        /// <summary>
        /// Booking is offered only while all four flags are false.
        /// </summary>
        public bool IsSeminarBookingAllowed =>
            !IsSeminarFullyBooked &&
            !IsSeminarBookingAddedNow &&
            !IsSeminarBookingExistsForRegistration &&
            !IsRegistrationSeminarBookingsLimitExceeded;

        /// <summary>
        /// The limit message hides once this seminar is booked, whether on this screen or earlier.
        /// </summary>
        public bool IsSeminarBookingsLimitExceededMessageVisible =>
            IsRegistrationSeminarBookingsLimitExceeded &&
            !IsSeminarBookingAddedNow &&
            !IsSeminarBookingExistsForRegistration;

        public async Task SaveRegistrationActivity()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Activity is recorded only when online and is skipped otherwise.
                await _trackingService.SaveUserActivityTracking(ETrackingTypeDTO.SeminarDetails, null, Seminar.Id);
            }
        }

        public async Task CheckInternetAccessAndEnableSeminarBookingFromAppSetting()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                bool? enableSeminarBookingFromApp = await _configurationService.GetLocalSettingValue<bool?>(
                    ESettingType.EnableSeminarBookingFromApp);

                // Both a null and a false setting turn booking off.
                HasInternetAccessAndEnableSeminarBookingFromApp = enableSeminarBookingFromApp != null && (bool)enableSeminarBookingFromApp;
                return;
            }

            HasInternetAccessAndEnableSeminarBookingFromApp = false;
        }

        public async Task CheckIfSeminarBookingExistForEventRegistrationAndIfSeminarIsFullyBooked()
        {
            // Two service calls in sequence: seminar booking and full status first, then the
            // registration's overall booking limit.
            var response = await _seminarService.CheckIfSeminarBookingExistForEventRegistrationAndIfSeminarIsFullyBooked(Seminar.Id);
            IsRegistrationSeminarBookingsLimitExceeded = await _seminarService.CheckIfRegistrationBookingsLimitExceeded();
            IsSeminarFullyBooked = response.SeminarFullyBooked;
            // The server's booking result goes to one of two flags. If this screen just booked, it
            // goes to IsSeminarBookingAddedNow; otherwise it goes to
            // IsSeminarBookingExistsForRegistration. If the server reports no booking, both flags
            // become false.
            IsSeminarBookingExistsForRegistration = response.SeminarBookingExistForRegistration && !_isSeminarBookingAddedNow;
            IsSeminarBookingAddedNow = response.SeminarBookingExistForRegistration && _isSeminarBookingAddedNow;
            // The derived properties have no setters, so their change notices are raised here once
            // all flags are updated.
            OnPropertyChanged(nameof(IsSeminarBookingAllowed));
            OnPropertyChanged(nameof(IsSeminarFullyBookedAndSeminarRegistrationNotExists));
            OnPropertyChanged(nameof(IsSeminarBookingsLimitExceededMessageVisible));
            OnPropertyChanged(nameof(HasInternetAccessAndEnableSeminarBookingFromApp));

            if (IsSeminarBookingAddedNow)
            {
                // After two seconds the just-added state is replaced by the regular booked state.
                // Returning false makes the timer fire only once.
                Device.StartTimer(TimeSpan.FromSeconds(2), () =>
                {
                    IsSeminarBookingAddedNow = false;
                    IsSeminarBookingExistsForRegistration = response.SeminarBookingExistForRegistration;
                    return false;
                });
            }
        }
    }
}
