/*
 * Shows one community topic's comments and lets the user add a text comment or a photo comment,
 * taken with the camera or picked from the gallery. Each path checks connectivity, posts the
 * comment through the community service, refetches the whole list oldest first, and recomputes
 * which comments the current registration owns. It then raises change notifications and swaps the
 * page below with a fresh CommunityPage. Topic must be assigned before InitViewModel or any
 * command runs, since every service call reads it. _mediaFile carries the chosen photo from the
 * two photo commands into the shared upload method.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Interfaces;
using RenreLia.Model.Community;
using RenreLia.Model.Images;
using RenreLia.Resources;
using RenreLia.Services;
using RenreLia.Views.Community;
using RenreLia.Views.Popups;
using Plugin.Connectivity;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace RenreLia.ViewModel.Community
{
    public class TopicViewModel : BaseViewModel
    {
        private readonly ICommunityService _communityService;
        private readonly ISessionManager _sessionManager;
        private readonly INavigationManager _navigationManager;
        private readonly IPermissionManager _permissionManager;
        private Color color;
        /// <summary>
        /// Last photo taken or picked; it is overwritten by each photo command and stays set after
        /// its upload.
        /// </summary>
        private MediaFile _mediaFile;

        public TopicViewModel(IConfigurationService configurationService, ISessionManager sessionManager,
            ICommunityService communityService, INavigationManager navigationManager, IPermissionManager permissionManager) : base(configurationService, sessionManager, true, true)
        {
            _communityService = communityService;
            _sessionManager = sessionManager;
            _navigationManager = navigationManager;
            _permissionManager = permissionManager;
            
            // Each command is bound once here and invokes an async void handler, so the binding
            // does not wait for the work to finish.
            ExistingPhotoCommand = new Command(OnExistingPhoto);
            NewPhotoCommand = new Command(OnNewPhoto);
            SendCommand = new Command(SendComment);
        }

        protected override async Task InitViewModel()
        {
            // When offline, NoWifiPage is pushed and the previous-page removal runs with it on
            // top, and comments are never fetched.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
                return;
            }
            var comments = await _communityService.GetCommunityTopicComments(Topic);
            // OrderBy is ascending and stable, so the oldest comment comes first and comments with
            // equal dates keep the service's order.
            Comments = new ObservableCollection<TopicCommentDTO>(comments.OrderBy(comment => comment.CreatedDate));
            
            foreach (var comment in Comments)
            {
                // Ownership is set locally by comparing ids, e.g. a comment with
                // CreatedByRegistrationId 7 gets IsOwner true only when the session's
                // RegistrationId is 7.
                comment.IsOwner = comment.CreatedByRegistrationId == _sessionManager.Registration.RegistrationId;
            }
            // These auto-properties raise no notification when assigned, so the bound view learns
            // of the new list only through these explicit calls.
            OnPropertyChanged(nameof(Comments));
            OnPropertyChanged(nameof(Topic));
        }

        private async void SendComment()
        {
            // A null or empty Comment does nothing, so no request is sent and the page is left
            // unchanged.
            if (!string.IsNullOrEmpty(Comment))
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await PopupNavigation.PushAsync(new NoWifiPopup());
                    return;
                }

                // The using block disposes the indicator even if the create or fetch throws, and
                // the ownership loop below runs after it is gone.
                using (CustomActivityIndicator indicator = new CustomActivityIndicator(AppResource.Global_Sending))
                {
                    await indicator.Show();
                    // The null third argument makes this a text-only comment; the photo path
                    // passes null text and an image instead.
                    await _communityService.CreateCommunityTopicComment(this.Topic.CommunityWallTopicId, Comment, null);
                    var comments = await _communityService.GetCommunityTopicComments(this.Topic);
                    Comments = new ObservableCollection<TopicCommentDTO>(comments.OrderBy(comment => comment.CreatedDate));
                }

                foreach (var comment in Comments)
                {
                    comment.IsOwner = comment.CreatedByRegistrationId == _sessionManager.Registration.RegistrationId;
                }

                // Clearing the entry needs its own notification because Comment is a plain
                // auto-property.
                Comment = string.Empty;
                OnPropertyChanged(nameof(Comment));
                OnPropertyChanged(nameof(Comments));
                ReloadPreviousPage();
            }
        }

        public string Comment { get; set; }
        public ObservableCollection<TopicCommentDTO> Comments { get; set; }
        public ICommand SendCommand { get; }

        public TopicDTO Topic
        {
            get; set;
        }
        public HtmlWebViewSource WebViewSource { get; set; }

        #region Fotos

        public ICommand ExistingPhotoCommand { get; }
        public ICommand NewPhotoCommand { get; }

        private async void OnNewPhoto()
        {
            await Plugin.Media.CrossMedia.Current.Initialize();

            if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable || !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
            {
                await _navigationManager.CurrentPage.DisplayAlert(
                    AppResource.FullUserDetails_NoCamera,
                    AppResource.FullUserDetails_NoCameraAvailable, 
                    AppResource.Global_OK);

                return;
            }

            if (await _permissionManager.CheckAndAskIfNeeded(AppResource.Global_CameraPermission, AppResource.Global_PermissionNotGranted,
                Permission.Camera))
            {
                // The photo is saved under the given directory and name; the result can be null if
                // the user cancels, and the upload below then does nothing.
                _mediaFile = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                {
                    Directory = "RenreLia",
                    Name = "picture.png",
                    PhotoSize = PhotoSize.Large,
                    DefaultCamera = CameraDevice.Rear,
                });

                await SetUserPhotoFromMediaFile();
            }
        }

        /// <summary>
        /// Uploads _mediaFile as a comment with no text, then refreshes the list just as sending a
        /// text comment does.
        /// </summary>
        private async Task SetUserPhotoFromMediaFile()
        {
            if (_mediaFile != null)
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await PopupNavigation.PushAsync(new NoWifiPopup());
                    return;
                }

                using (CustomActivityIndicator indicator = new CustomActivityIndicator(AppResource.Global_UploadingPhoto))
                {
                    await indicator.Show();
                    byte[] content;
                    using (var stream = _mediaFile.GetStream())
                    {
                        // The buffer is sized from stream.Length; if the stream ends early the
                        // loop stops on a zero read and the remaining bytes stay zero.
                        content = new byte[stream.Length];
                        // Read may return fewer bytes than asked, so it is called until all are read.
                        int read = 0, count;
                        while (read < content.Length && (count = stream.Read(content, read, content.Length - read)) > 0)
                            read += count;
                    }

                    var image = new ImageDTO
                    {
                        Content = content,
                        OriginalFilename = _mediaFile.Path,
                        UploadedDate = DateTime.Now
                    };
                    await _communityService.CreateCommunityTopicComment(this.Topic.CommunityWallTopicId, null, image);
                    var comments = await _communityService.GetCommunityTopicComments(this.Topic);
                    Comments = new ObservableCollection<TopicCommentDTO>(comments.OrderBy(comment => comment.CreatedDate));

                    foreach (var comment in Comments)
                    {
                        comment.IsOwner = comment.CreatedByRegistrationId == _sessionManager.Registration.RegistrationId;
                    }

                    OnPropertyChanged(nameof(Comments));
                    ReloadPreviousPage();
                }
            }
        }

        /// <summary>
        /// Drops the page below the current one and inserts a new CommunityPage directly under the
        /// top page (NavigationStack.Last()), so going back shows a newly built community page with
        /// the new comment.
        /// </summary>
        private void ReloadPreviousPage()
        {
            _navigationManager.RemovePreviousPageFromNavigationStack();
            _navigationManager.Navigation.InsertPageBefore(new CommunityPage(), _navigationManager.Navigation.NavigationStack.Last());
        }

        /// <summary>
        /// Unlike the camera path, no permission is requested before picking.
        /// </summary>
        private async void OnExistingPhoto()
        {
            await Plugin.Media.CrossMedia.Current.Initialize();

            if (!Plugin.Media.CrossMedia.Current.IsPickPhotoSupported)
            {
                await _navigationManager.CurrentPage.DisplayAlert(
                    AppResource.FullUserDetails_NoUpload, 
                    AppResource.FullUserDetails_PickingNotSupported,
                    AppResource.Global_OK);
                return;
            }

            // A cancelled pick yields null, which SetUserPhotoFromMediaFile ignores.
            _mediaFile = await Plugin.Media.CrossMedia.Current.PickPhotoAsync();
            await SetUserPhotoFromMediaFile();
        }

        #endregion
    }
}
