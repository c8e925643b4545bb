/*
 * View model for an exhibitor detail page. It holds the exhibitor being shown and its rating, plus
 * flags that decide which actions the page offers. It exposes commands for rating, opening a
 * website, changing favourite status and arranging a meeting. Exhibitor must be assigned before
 * InitViewModel or SaveRegistrationActivity run, because both read its Id. Feature flags come from
 * local settings, where a missing value counts as enabled; meetings also need an online check
 * through the meetup service.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using RenreLia.Interfaces;
using RenreLia.Model.Exhibitor;
using RenreLia.Resources;
using RenreLia.Views;
using RenreLia.Views.Meetup.VisitorToExhibitor;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using RenreLia.Model.Rating;
using RenreLia.Model.Configuration;
using RenreLia.Model.Tracking;
using System.Threading.Tasks;

namespace RenreLia.ViewModel.Exhibitor
{
    public class ExhibitorDetailsViewModel : BaseViewModel
    {
        #region Private Members

        private readonly INavigationManager _navigationManager;
        private readonly ITrackingService _trackingService;
        private readonly IExhibitorService _exhibitorService;
        private readonly IConfigurationService _configurationService;
        private readonly IMeetupService _meetupService;

        private ExhibitorDTO _exhibitor;
        private int _rating;
        private bool _goToMapVisible;
        #endregion

        #region Constructor

        public ExhibitorDetailsViewModel(INavigationManager navigationManager, ITrackingService trackingService,
            IExhibitorService exhibitorService, IConfigurationService configurationService, ISessionManager sessionManager,
            IMeetupService meetupService)
            : base(configurationService, sessionManager, true, true)
        {
            _navigationManager = navigationManager;
            _trackingService = trackingService;
            _exhibitorService = exhibitorService;
            _configurationService = configurationService;
            _meetupService = meetupService;

            OpenReviewCommand = new Command(OpenReview);
            OpenWebsiteCommand = new Command<string>(OpenWebsite);
            AddFavouriteCommand = new Command(AddFavourite);
            RemoveFavouriteCommand = new Command(RemoveFavourite);
            NavigateToArrangeMeetingCommand = new Command(NavigateToArrangeMeeting);
        }
        #endregion

        /// <summary>
        /// Meetings are enabled only when three things hold: the device is online, the meetup
        /// service confirms the registration's badge type can invite this exhibitor, and the local
        /// setting is missing or true. Offline, the result is false whatever the setting says.
        /// </summary>
        protected override async Task InitViewModel()
        {
            bool enableVisitorToExhibitorMeetings = false;
            if (CrossConnectivity.Current.IsConnected)
            {
                enableVisitorToExhibitorMeetings = await _meetupService.CheckIfRegistrationWithBadgeTypeCanInviteExhibitor(_exhibitor.Id);
            }

            bool? setting = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.EnableVisitorToExhibitorMeetings);
            // Example: setting null and service true gives true; setting false gives false even if
            // the service returned true.
            EnableVisitorToExhibitorMeetings = (setting == null || setting.Value) && enableVisitorToExhibitorMeetings;

            // The property is a plain auto-property that raises no notification of its own, so the
            // change is announced here once the value is final.
            OnPropertyChanged("EnableVisitorToExhibitorMeetings");
        }

        #region Private Methods

        private async void NavigateToArrangeMeeting()
        {
            // The meeting page receives the current Exhibitor object directly.
            await _navigationManager.Navigation.PushAsync(new ArrangeMeetingPage(Exhibitor));
        }

        private async void RemoveFavourite()
        {
            await _exhibitorService.ChangeExhibitorFavouriteStatus(Exhibitor, false);
            // Raising the Exhibitor change makes bindings re-read the object after the status
            // call. The parent page is then refreshed so the page underneath also reflects the new
            // favourite state.
            OnPropertyChanged("Exhibitor");
            await _navigationManager.RefreshParentPage();
        }

        private async void AddFavourite()
        {
            await _exhibitorService.ChangeExhibitorFavouriteStatus(Exhibitor, true);
            OnPropertyChanged("Exhibitor");
            await _navigationManager.RefreshParentPage();
        }

        private void OpenWebsite(string url)
        {
            // UriBuilder accepts a string with no scheme and gives a bare host name the http
            // scheme, so stored addresses need not include one.
            Device.OpenUri(new UriBuilder(url).Uri);
        }

        private async void OpenReview()
        {
            // The rating popup opens only when online and starts from the current Rating value.
            // Offline, the user gets an alert instead.
            if (CrossConnectivity.Current.IsConnected)
            {
                //Show rating form
                await PopupNavigation.PushAsync(new RatePage(ERateType.Exhibitor, _exhibitor.Profile, Rating), true);
            }
            else
            {
                await _navigationManager.CurrentPage.DisplayAlert(AppResource.Global_Offline, AppResource.Rate_CannotRateOffline, AppResource.Global_OK);
            }
        }
        #endregion

        #region Properties

        public ICommand OpenReviewCommand { get; }
        public ICommand OpenWebsiteCommand { get; }
        public ICommand AddFavouriteCommand { get; }
        public ICommand RemoveFavouriteCommand { get; }
        public ICommand OpenSocialMediaCommand { get; }
        public ICommand NavigateToArrangeMeetingCommand { get; }

        public ExhibitorDTO Exhibitor
        {
            get { return _exhibitor; }
            set
            {
                _exhibitor = value;
                // Assigning an exhibitor also resets Rating from its profile, with a missing
                // rating becoming 0. The value and its Profile must therefore be non-null.
                Rating = value.Profile.Rating.GetValueOrDefault();
                OnPropertyChanged("Exhibitor");
            }
        }

        public int Rating
        {
            get { return _rating; }
            set
            {
                _rating = value;
                OnPropertyChanged("Rating");
            }
        }

        public bool EnableExhibitorsRating { get; set; }
        /// <summary>
        /// Like EnableExhibitorsRating, this property does not notify on set, so callers raise the
        /// change themselves.
        /// </summary>
        public bool EnableVisitorToExhibitorMeetings { get; set; }

        public bool GoToMapVisible
        {
            get { return _goToMapVisible; }
            set
            {
                _goToMapVisible = value;
                OnPropertyChanged("GoToMapVisible");
            }
        }
        #endregion

        /// <summary>
        /// Records a VirtualBooth activity for this exhibitor's Id. When offline, nothing is
        /// recorded.
        /// </summary>
        public async Task SaveRegistrationActivity()
        {
            // Save the registration activity for tracking
            if (CrossConnectivity.Current.IsConnected)
            {
                await _trackingService.SaveUserActivityTracking(ETrackingTypeDTO.VirtualBooth, null, Exhibitor.Id);
            }
        }

        public async Task CheckEnableExhibitorsRatingSetting()
        {
            bool? setting = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.EnableExhibitorsRating);
            // A missing setting counts as enabled, so only an explicit false turns exhibitor
            // rating off.
            EnableExhibitorsRating = setting == null || setting.Value;
            OnPropertyChanged("EnableExhibitorsRating");
        }
    }
}
