/*
 * Chooses the text shown when a poll cannot be answered: "not available" while the event is still
 * running, or "closed" once its last day has passed. Offline devices are sent to the no-connection
 * page instead, and the previous page is removed from the stack.
 */
using System.Threading.Tasks;
using RenreLia.Interfaces;
using Plugin.Connectivity;
using RenreLia.Infrastructure.CustomPages;
using Xamarin.Forms;
using RenreLia.Resources;
using System;

namespace RenreLia.ViewModel.Poll
{
    public class PollNotAvailableViewModel : BaseViewModel
	{
        private readonly ISessionManager _sessionManager;
        private readonly INavigationManager _navigationManager;
        private readonly IEventService _eventService;
        /// <summary>
        /// Starts empty, so bindings show no text until loading finishes, or at all when the device
        /// is offline.
        /// </summary>
        public string MessageText { get; set; } = "";
        public PollNotAvailableViewModel(IConfigurationService configurationService, ISessionManager sessionManager, INavigationManager navigationManager, IEventService eventService) :
            base(configurationService, sessionManager, true, true)
		{
            _sessionManager = sessionManager;
            _navigationManager = navigationManager;
            _eventService = eventService;
        }

        protected override async Task InitViewModel()
        {
            if(!CrossConnectivity.Current.IsConnected)
            {
                await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
            }
            else
            {
                var startDate = await _eventService.GetCurrentEventDate();
                // The last event day is start + (Days - 1). For example, a start on the 10th with
                // Days = 3 gives the 12th, so through the 12th the not-available text shows, and
                // from the 13th the closed text shows.
                if (DateTime.Now.Date <= startDate.AddDays(_sessionManager.Event.Days - 1))
                {
                    MessageText = AppResource.QuestionsNotAvailablePageMessage;
                }
                else
                {
                    MessageText = AppResource.PollClosedMessage;
                }
                // Raised by hand because the auto-property setter sends no change notification.
                OnPropertyChanged("MessageText");
            }
        }
	}
}
