/*
 * Drives the screen where a visitor asks an exhibitor for a meeting. Once Exhibitor is assigned,
 * LoadTimeSlots fetches that exhibitor's slots and keeps only those with free places, sorted by
 * day and then start time, and the view binds them through TimeSlots. InviteCommand runs Invite.
 * Invite either sends the chosen slot and Description to the meetup service, leaves the page and
 * confirms with an alert, or flags a missing slot through IsErrorVisible. Each network step checks
 * connectivity first, showing a no-connection page on opening or a popup on invite.
 */
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Interfaces;
using RenreLia.Model.Configuration;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.Meetup;
using RenreLia.Resources;
using RenreLia.Views;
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

namespace RenreLia.ViewModel.Meetup.VisitorToExhibitor
{
    public class ArrangeMeetingViewModel : BaseViewModel
    {
        private readonly INavigationManager _navigationManager;
        private readonly IMeetupService _meetupService;
        private bool _isErrorVisible;

        /// <summary>
        /// Passes showIndicator false to the base, so InitViewModel runs without the loading
        /// indicator; it does its own connectivity check.
        /// </summary>
        public ArrangeMeetingViewModel(IConfigurationService configurationService, ISessionManager sessionManager, INavigationManager navigationManager, IMeetupService meetupService) : base(configurationService, sessionManager,false)
        {
            _navigationManager = navigationManager;
            _meetupService = meetupService;

            InviteCommand = new Command(Invite);
        }

        /// <summary>
        /// When there is no connection on opening, NoWifiPage is pushed first and only then is the
        /// previous stack entry removed, so this screen is replaced by it rather than kept
        /// underneath.
        /// </summary>
        protected override async Task InitViewModel()
        {
            if (!CrossConnectivity.Current.IsConnected)
            
            {
                await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
            }
        }

        private List<ExhibitorTimeSlotDTO> _timeSlots;
        public List<ExhibitorTimeSlotDTO> TimeSlots
        {
            get
            {
                return _timeSlots;
            }
            set
            {
                _timeSlots = value;
                OnPropertyChanged(nameof(TimeSlots));
            }
        }

        public ExhibitorTimeSlotDTO SelectedTimeSlot { get; set; }

        public string Description { get; set; }

        public ICommand InviteCommand { get; }

        public ExhibitorDTO Exhibitor { get; set; }

        public bool IsErrorVisible
        {
            get
            {
                return _isErrorVisible;
            }
            set
            {
                _isErrorVisible = value;

                OnPropertyChanged(nameof(IsErrorVisible));
            }
        }

        /// <summary>
        /// Exhibitor must be set before this runs, because its Id is read. Offline, nothing happens
        /// and TimeSlots keeps its earlier value. Example: (day 2, 10:00, 3 free), (day 1, 14:00, 0
        /// free) and (day 1, 9:00, 1 free) become [(day 1, 9:00), (day 2, 10:00)].
        /// </summary>
        public async void LoadTimeSlots()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                var timeSlots = await _meetupService.GetExhibitorTimeSlots(Exhibitor.Id);
                TimeSlots = timeSlots.FindAll(exhibitorTimeSlotDTO => exhibitorTimeSlotDTO.NoOfAvailableSlots > 0).OrderBy(exhibitorTimeSlotDTO => exhibitorTimeSlotDTO.Day).ThenBy(exhibitorTimeSlotDTO => exhibitorTimeSlotDTO.StartTime).ToList();
            }
        }

        public async void Invite()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // With no slot chosen, nothing is sent and the view is told to show its error
                // instead.
                if (SelectedTimeSlot != null)
                {
                    await _meetupService.CreateExhibitorMeeting(Exhibitor, SelectedTimeSlot, Description);

                    // The alert is shown after the pop, so it appears on whichever page
                    // CurrentPage is at that point.
                    await _navigationManager.Navigation.PopAsync();
                    await _navigationManager.CurrentPage.DisplayAlert(AppResource.ArrangeMeeting_RequestSentPopupTitle, AppResource.ArrangeMeeting_RequestSentToExhibitorPopupMessage, AppResource.Global_OK);
                }
                else
                {
                    IsErrorVisible = true;
                }
            }
            else
            {
                await PopupNavigation.PushAsync(new NoWifiPopup());
            }
        }
    }

}
