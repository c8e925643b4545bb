/*
 * Holds the meeting to show, and turns Accept and Decline into one popup that is opened with that
 * meeting and the chosen status. This view model sends nothing itself.
 */
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model.Meetup;
using RenreLia.Views.Meetup;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Meetup
{
    /// <summary>
    /// Shows one meeting. Accepting or declining opens the status popup, which sends the change.
    /// </summary>
    public class MeetingDetailsViewModel : BaseViewModel
    {
        private MeetingDTO _meeting;

        public MeetingDetailsViewModel(IConfigurationService configurationService, ISessionManager sessionManager)
            : base(configurationService, sessionManager, false, true)
        {
            // Both commands share one method and differ only in the status they pass.
            AcceptCommand = new Command(() => OpenChangeMeetingStatusPopup(EMeetingParticipantStatus.ACCEPTED));
            DeclineCommand = new Command(() => OpenChangeMeetingStatusPopup(EMeetingParticipantStatus.DECLINED));
        }

        public ICommand AcceptCommand { get; }
        public ICommand DeclineCommand { get; }

        /// <summary>
        /// The setter raises a change on every assignment, even when the same meeting is set again.
        /// </summary>
        public MeetingDTO Meeting
        {
            get => _meeting;
            set
            {
                _meeting = value;
                OnPropertyChanged(nameof(Meeting));
            }
        }

        /// <summary>
        /// async void lets the method serve as the Command's synchronous action; the command
        /// returns before the popup is shown.
        /// </summary>
        private async void OpenChangeMeetingStatusPopup(EMeetingParticipantStatus meetingParticipantStatus)
        {
            // The popup receives Meeting as it is at tap time; if Meeting is still null, null is
            // passed.
            await PopupNavigation.PushAsync(new ChangeMeetingStatusPopup(Meeting, meetingParticipantStatus));
        }
    }
}
