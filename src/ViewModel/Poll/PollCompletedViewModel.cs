/*
 * Picks the thank-you text shown after a poll is completed, based on which day of the event today
 * is. When the device is offline, it instead pushes the no-connection page and removes the
 * previous page from the navigation stack.
 */
using System.Threading.Tasks;
using RenreLia.Interfaces;
using Plugin.Connectivity;
using RenreLia.Infrastructure.CustomPages;
using System;
using Xamarin.Forms;
using RenreLia.Resources;

namespace RenreLia.ViewModel.Poll
{
    public class PollCompletedViewModel : BaseViewModel
	{
		private readonly INavigationManager _navigationManager;
        private readonly IEventService _eventService;

        public string MessageText { get; set; }
        public PollCompletedViewModel(IConfigurationService configurationService, ISessionManager sessionManager, INavigationManager navigationManager, IEventService eventService) :
            base(configurationService, sessionManager, true, true)
		{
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
                // The day count is one-based and ignores the time of day on both sides: an event
                // that started yesterday gives 1 + 1 = 2, and one starting today gives 1.
                int eventDay = (DateTime.Now.Date - startDate.Date).Days + 1;
                switch (eventDay)
                {
                    // Every day after the first gets the Day2 text. A value of 0 or less, which
                    // occurs before the event starts, matches no case and leaves MessageText
                    // unchanged.
                    case var day when day > 1:
                        MessageText = AppResource.PollThankYouPageMessage_Day2;
                        break;
                    case 1:
                        MessageText = AppResource.PollThankYouPageMessage_Day1;
                        break;
                }
                // MessageText is a plain auto-property, so bound views only see the new text
                // through this explicit notification.
                OnPropertyChanged("MessageText");
            }
          }
    }
}
