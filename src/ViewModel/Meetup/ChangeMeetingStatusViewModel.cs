/*
 * Backs a popup where a participant changes their status for a meeting, with an optional
 * description and, under a local setting, a meeting location. InitViewModel reads that boolean
 * setting and, only when it is on and the status is ACCEPTED, loads the meeting's available
 * locations and appends a local "other" entry. Submit checks connectivity, validates the location
 * choice on that same path, sends a status-only or status-plus-location change, refreshes the
 * parent page, pops navigation and removes the popup. Meeting and MeetingParticipantStatus are
 * read by both InitViewModel and Submit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model.Meetup;
using RenreLia.Resources;
using RenreLia.Views.Meetup;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using RenreLia.Model.Configuration;
using RenreLia.Views.Popups;

namespace RenreLia.ViewModel.Meetup
{
    public class ChangeMeetingStatusViewModel : BaseViewModel
    {
        private readonly IMeetupService _meetupService;
        private readonly INavigationManager _navigationManager;
        private readonly IConfigurationService _configurationService;
        private string _description;
        /// <summary>
        /// Sentinel entry matched by reference; when it is selected, the typed LocationEntry is
        /// sent as a location name instead of a location Id.
        /// </summary>
        private readonly MeetingLocationDTO _otherLocation = new MeetingLocationDTO { Name = AppResource.ChangeMeetingStatus_OtherLocation };

        public ChangeMeetingStatusViewModel(IConfigurationService configurationService, 
            ISessionManager sessionManager,
            IMeetupService meetupService,
            INavigationManager navigationManager) 
            : base(configurationService, sessionManager, true, false)
        {
            _meetupService = meetupService;
            _navigationManager = navigationManager;
            _configurationService = configurationService;

            CancelCommand = new Command(Cancel);
            SubmitCommand = new Command(Submit);
        }

        protected override async Task InitViewModel()
        {
            // Runs first because the location branch below depends on the flag it sets.
            await CheckSelectMeetingLocationWhenApproveMeetingSetting();

            if (SelectMeetingLocationWhenApproveMeeting && MeetingParticipantStatus == EMeetingParticipantStatus.ACCEPTED)
            {
                Locations = await _meetupService.GetAvailableMeetingLocations(Meeting.MeetingId);
                // Appended after the fetch so the other entry comes last; Locations is a plain
                // List, so the whole property is re-announced to refresh bindings.
                Locations.Add(_otherLocation);
                OnPropertyChanged("Locations");
            }
        }

        public ICommand CancelCommand { get; }
        public ICommand SubmitCommand { get; }

        /// <summary>
        /// The command parameter is the calling page; when it is a ChangeMeetingStatusPopup it is
        /// removed after the indicator block ends.
        /// </summary>
        private async void Submit(object page)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await PopupNavigation.PushAsync(new NoWifiPopup());
            }
            else
            {
                using (var indicator = new CustomActivityIndicator(AppResource.Global_Saving))
                {
                    await indicator.Show();

                    if (SelectMeetingLocationWhenApproveMeeting && MeetingParticipantStatus == EMeetingParticipantStatus.ACCEPTED)
                    {
                        if (!Validate())
                            return;

                        // Example: picking a fetched location with Id 7 sends locationId 7 and a
                        // null name; picking the other entry with "Room B" typed sends
                        // locationName "Room B" without a locationId.
                        if (SelectedLocation != _otherLocation)
                            await _meetupService.ChangeParticipantStatusAndMeetingLocation(Meeting.MeetingId, Description, MeetingParticipantStatus, locationName: null, locationId: SelectedLocation.Id);
                        else if (SelectedLocation == _otherLocation)
                            await _meetupService.ChangeParticipantStatusAndMeetingLocation(Meeting.MeetingId, Description, MeetingParticipantStatus, locationName: LocationEntry);
                    }
                    else
                        await _meetupService.ChangeParticipantStatus(Meeting.MeetingId, Description, MeetingParticipantStatus);

                    // The parent is refreshed before popping so it shows the new status once
                    // visible again.
                    await _navigationManager.RefreshParentPage();
                    await _navigationManager.Navigation.PopAsync();
                }

                if (page is ChangeMeetingStatusPopup popup)
                    await PopupNavigation.RemovePageAsync(popup);
            }
        }

        /// <summary>
        /// Returns false and raises one error flag: the dropdown error when nothing is selected, or
        /// the entry error when the other entry is chosen with empty text.
        /// </summary>
        private bool Validate()
        {
            var isValid = true;
            // Errors of an earlier submit are cleared, so only the current one shows.
            ErrorEmptyDropdownVisible = ErrorEmptyEntryVisible = false;
            OnPropertyChanged(nameof(ErrorEmptyDropdownVisible));
            OnPropertyChanged(nameof(ErrorEmptyEntryVisible));

            if (SelectMeetingLocationWhenApproveMeeting)
            {
                if (SelectedLocation == null)
                {
                    ErrorEmptyDropdownVisible = true;
                    OnPropertyChanged(nameof(ErrorEmptyDropdownVisible));
                    isValid = false;
                }
                else if(SelectedLocation == _otherLocation && string.IsNullOrEmpty(LocationEntry))
                {
                    ErrorEmptyEntryVisible = true;
                    OnPropertyChanged(nameof(ErrorEmptyEntryVisible));
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Closes the popup without sending anything.
        /// </summary>
        private async void Cancel(object page)
        {
            if (page is ChangeMeetingStatusPopup popup)
                await PopupNavigation.RemovePageAsync(popup);
        }

        private async Task CheckSelectMeetingLocationWhenApproveMeetingSetting()
        {
            // A missing setting comes back as null and is treated as false, so location selection
            // stays off.
            SelectMeetingLocationWhenApproveMeeting = (await _configurationService.GetLocalSettingValue<bool?>(ESettingType.SelectMeetingLocationWhenApproveMeeting)) ?? false;
            OnPropertyChanged(nameof(SelectMeetingLocationWhenApproveMeeting));
        }

        /// <summary>
        /// Only ACCEPTED, together with the setting, turns on location loading, validation and the
        /// location-changing call.
        /// </summary>
        public EMeetingParticipantStatus MeetingParticipantStatus { get; set; }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public MeetingDTO Meeting { get; set; }
        public List<MeetingLocationDTO> Locations { get; set; }
        public MeetingLocationDTO SelectedLocation { get; set; }
        public bool SelectMeetingLocationWhenApproveMeeting { get; set; }
        /// <summary>
        /// Free-text location name, used only when the other entry is selected.
        /// </summary>
        public string LocationEntry { get; set; }
        public bool ErrorEmptyDropdownVisible { get; set; }
        public bool ErrorEmptyEntryVisible { get; set; }
    }
}
