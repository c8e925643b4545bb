/*
 * Backs a form for creating a community topic. PostTopicCommand runs PostTopic, which shows an
 * error flag and stops when Title is empty. When the device is online, it sends Title and
 * Description to the community service and then moves to a new CommunityPage. When offline, it
 * shows a popup and leaves the form as it is.
 */
using RenreLia.Interfaces;
using RenreLia.Model.Community;
using RenreLia.Resources;
using RenreLia.Views.Community;
using RenreLia.Views.Popups;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Community
{
    public class AddTopicViewModel : BaseViewModel
    {
        private readonly ICommunityService _communityService;
        private readonly INavigationManager _navigationManager;

        public AddTopicViewModel(IConfigurationService configurationService, ISessionManager sessionManager,
        ICommunityService communityService, INavigationManager navigationManager) : base(configurationService, sessionManager)
        {
            _communityService = communityService;
            _navigationManager = navigationManager;
            PostTopicCommand = new Command(PostTopic);
        }

        private async void PostTopic()
        {
            // Only Title is checked, so Description may be null or empty. ErrorMsgVisible is an
            // auto-property that sends no notification, so the change is announced here by hand.
            if (string.IsNullOrEmpty(Title))
            {
                ErrorMsgVisible = true;
                OnPropertyChanged(nameof(ErrorMsgVisible));
                return;
            }

            if (CrossConnectivity.Current.IsConnected)
            {
                await _communityService.CreateCommunityTopic(Title, Description);
                // The first removal runs while this form is on top, and the second runs after
                // CommunityPage is pushed, so each call acts on a different page below the top.
                _navigationManager.RemovePreviousPageFromNavigationStack();
                await _navigationManager.Navigation.PushAsync(new CommunityPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
            }
            else
            {
                await PopupNavigation.PushAsync(new NoWifiPopup());
            }
        }

        public ICommand PostTopicCommand { get; }

        public string Title { get; set; }

        public string Description { get; set; }

        public bool ErrorMsgVisible { get; set; }
    }
}
