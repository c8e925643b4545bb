/*
 * Lets the signed-in user edit their registration details for the current event and change their
 * profile photo. When online, InitViewModel loads the details and fills the validatable fields,
 * the mobile number, the card question and the photo. The photo commands store the chosen media
 * file and its bytes. SaveUser validates the fields, uploads the photo if one was taken or picked,
 * then sends the contact fields, card question and photo id in a single edit call. A successful
 * edit updates the session's registration, broadcasts "UserRegistrationDataChanged" and shows the
 * saved indicator, while being offline stops both loading and saving with a no-connection popup.
 */
using RenreLia.Infrastructure.RestApi;
using RenreLia.Infrastructure.Validation;
using RenreLia.Interfaces;
using RenreLia.Model.ContactBlock;
using RenreLia.Model.Images;
using RenreLia.Model.Registrations;
using RenreLia.Model.Tracking;
using RenreLia.Resources;
using RenreLia.Views.Popups;
using Plugin.Connectivity;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Profile
{
    public class FullUserDetailsViewModel : BaseViewModel
    {
        readonly ISessionManager _sessionManager;
        readonly IEventRegistrationService _eventRegistrationService;
        readonly IImageService _imageService;
        readonly IImageUriProvider _imageUriProvider;
        readonly INavigationManager _navigationManager;
        readonly ITrackingService _trackingService;
        readonly IPermissionManager _permissionManager;

        ImageSource _userPhoto;
        /// <summary>
        /// Last photo taken or picked here; once it is non-null, SaveUser uploads _userPhotoBytes
        /// instead of reusing PhotoId.
        /// </summary>
        MediaFile _mediaFile;
        /// <summary>
        /// Bytes read from _mediaFile; they back the preview image and are the content sent on
        /// upload.
        /// </summary>
        byte[] _userPhotoBytes;
        string _mobile;
        bool _savedVisible;
        /// <summary>
        /// Each field has a required rule with a localized message, and Email also has a format
        /// rule; Validate() reports whether every rule passes.
        /// </summary>
        public ValidatableObject<string> Company { get; } = new ValidatableObject<string>(new IValidationRule<string>[] { new RequiredValidationRule(AppResource.FullUserDetails_CompanyRequired) });
        public ValidatableObject<string> JobTitle { get; } = new ValidatableObject<string>(new IValidationRule<string>[] { new RequiredValidationRule(AppResource.FullUserDetails_JobTitleRequired) });
        public ValidatableObject<string> Forename { get; } = new ValidatableObject<string>(new IValidationRule<string>[] { new RequiredValidationRule(AppResource.FullUserDetails_ForenameRequired) });
        public ValidatableObject<string> Surname { get; } = new ValidatableObject<string>(new IValidationRule<string>[] { new RequiredValidationRule(AppResource.FullUserDetails_SurnameRequired) });
        public ValidatableObject<string> Email { get; } = new ValidatableObject<string>(new IValidationRule<string>[] {
            new RequiredValidationRule(AppResource.FullUserDetails_EmailRequired),
            new EmailValidationRule(AppResource.FullUserDetails_EmailHasToBeCorrect)
        });

        public FullUserDetailsViewModel(ISessionManager sessionManager, IEventRegistrationService eventRegistrationService,
            IImageService imageService, IImageUriProvider imageUriProvider, INavigationManager navigationManager, IConfigurationService configurationService,
            ITrackingService trackingService, IPermissionManager permissionManager)
            : base(configurationService, sessionManager, true, true)
        {
            _sessionManager = sessionManager;
            _eventRegistrationService = eventRegistrationService;
            _imageService = imageService;
            _imageUriProvider = imageUriProvider;
            _navigationManager = navigationManager;
            _trackingService = trackingService;
            _permissionManager = permissionManager;
            // The commands are made once, so the bound views keep the same instances.
            SaveUserCommand = new Command(SaveUser);
            ExistingPhotoCommand = new Command(OnExistingPhoto);
            NewPhotoCommand = new Command(OnNewPhoto);
            CardQuestionLabelTapCommand = new Command(CardQuestionLabelTap);
        }

        private async void CardQuestionLabelTap()
        {
            // Needs CardQuestion to be loaded with at least one answer. Only the first answer is
            // toggled, so the tap acts as a yes/no switch.
            CardQuestion.Answers[0].IsPositiveAnswer = !CardQuestion.Answers[0].IsPositiveAnswer;
            // Changing a nested answer does not go through the CardQuestion setter, so the change
            // is raised here by hand.
            OnPropertyChanged("CardQuestion");
        }

        private async void OnNewPhoto()
        {
            // The media plugin is initialized before its availability flags are read.
            await CrossMedia.Current.Initialize();

            // The device needs both a camera and photo capture support; if either is missing, the
            // user is alerted and the photo stays as it was.
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await _navigationManager.CurrentPage.DisplayAlert(AppResource.FullUserDetails_NoCamera, AppResource.FullUserDetails_NoCameraAvailable, AppResource.Global_OK);
                return;
            }

            // The permission is asked only after the hardware check passes; if it is refused, the
            // method returns and the photo is unchanged.
            if (!await _permissionManager.CheckAndAskIfNeeded(AppResource.Global_CameraPermission, AppResource.Global_PermissionNotGranted, Permission.Camera))
                return;

            // Takes a large photo with the front camera. A null result, as when capture is
            // cancelled, keeps the earlier file.
            _mediaFile = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                Directory = "RenreLia",
                Name = "ProfilePicture.png",
                PhotoSize = PhotoSize.Large,
                DefaultCamera = CameraDevice.Front
            }) ?? _mediaFile;
            
            await SetUserPhotoFromMediaFile();
        }

        private async Task SetUserPhotoFromMediaFile()
        {
            // With no file ever chosen, the current UserPhoto (server image or placeholder) is
            // left in place.
            if (_mediaFile != null)
            {
                using (var mediaFileStream = _mediaFile.GetStream())
                {
                    // The buffer is sized from the stream's Length, so the file stream has to
                    // report its length.
                    _userPhotoBytes = new byte[mediaFileStream.Length];
                    // Read may return fewer bytes than asked, so it is called until all are read.
                    int read = 0, count;
                    while (read < _userPhotoBytes.Length && (count = mediaFileStream.Read(_userPhotoBytes, read, _userPhotoBytes.Length - read)) > 0)
                        read += count;
                }
                // The factory opens a new MemoryStream over the same array each time it is called,
                // so the image can be loaded more than once.
                UserPhoto = ImageSource.FromStream(() => new MemoryStream(_userPhotoBytes));
            }
        }

        private async void OnExistingPhoto()
        {
            await CrossMedia.Current.Initialize();
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                await _navigationManager.CurrentPage.DisplayAlert(AppResource.FullUserDetails_NoUpload, AppResource.FullUserDetails_PickingNotSupported, AppResource.Global_OK);
                return;
            }

            // A cancelled pick keeps the photo chosen before.
            _mediaFile = await CrossMedia.Current.PickPhotoAsync() ?? _mediaFile;

            await SetUserPhotoFromMediaFile();
        }

        public ICommand SaveUserCommand { get; }
        public ICommand ExistingPhotoCommand { get; }
        public ICommand NewPhotoCommand { get; }
        public ICommand CardQuestionLabelTapCommand { get; }

        protected override async Task InitViewModel()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Details come from the service, not from the session, so every init shows the
                // server's current values.
                var details = await _eventRegistrationService.GetCurrentEventRegistration();

                // PhotoId is set only when the server has a photo. Otherwise the bundled
                // placeholder is shown and PhotoId is left as it was.
                if (details.PhotoId != null)
                {
                    UserPhoto = _imageUriProvider.GetUri(details.PhotoId.Value);
                    PhotoId = details.PhotoId.Value;
                }
                else
                {
                    UserPhoto = ImageSource.FromResource("RenreLia.Images.nophoto.png", GetType());
                }


                Forename.Value = details.Forename;
                Surname.Value = details.Surname;
                JobTitle.Value = details.JobTitle;
                Company.Value = details.Company;
                Mobile = details.Mobile;
                Email.Value = details.Email;
                CardQuestion = details.CardQuestion;


            }
            else
            {
                // Offline, the fields stay unset and the popup is the only feedback.
                await PopupNavigation.PushAsync(new NoWifiPopup());
                return;
            }
        }

        protected override async Task AfterInitViewModel()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Tracking runs only when a connection is up, so an offline visit is not recorded.
                await _trackingService.SaveUserActivityTracking(ETrackingTypeDTO.RegistrationDetails);
            }
        }

        CardQuestionDTO _cardQuestion { get; set; }
        public CardQuestionDTO CardQuestion
        {
            get
            {
                return _cardQuestion;
            }
            set
            {
                _cardQuestion = value;
                OnPropertyChanged("CardQuestion");
            }
        }

        /// <summary>
        /// Server id of the current photo; SaveUser sends it unchanged when no new photo has been
        /// chosen.
        /// </summary>
        public Guid? PhotoId { get; set; }
        private async void SaveUser()
        {
            // Cleared first so the indicator shows only after this save succeeds.
            SavedVisible = false;
            if (!CrossConnectivity.Current.IsConnected)
            {
                await PopupNavigation.PushAsync(new NoWifiPopup());
                return;
            }

            // A failed check stops the save before anything is uploaded.
            if (!Validate())
                return;

            var saveResult = false;
            try
            {
                // The indicator's lifetime covers both the upload and the edit, and the using
                // block disposes it even when an exception is thrown.
                using (var activityIndicator = new CustomActivityIndicator(AppResource.Global_Saving))
                {
                    await activityIndicator.Show();

                    // For example, with PhotoId set from init and no new photo, that same id is
                    // sent. After taking a photo, the upload's Id replaces it.
                    var imageId = PhotoId;

                    if (_mediaFile != null)
                    {
                        var uploadResponse = await _imageService.SaveImage(new ImageDTO()
                        {
                            Content = _userPhotoBytes,
                            OriginalFilename = _mediaFile.Path,
                            UploadedDate = DateTime.Now
                        });

                        imageId = uploadResponse.Id;
                    }

                    
                    // Each contact field type is added once, since Add throws on a duplicate key.
                    // Mobile goes in without any validation.
                    Dictionary<EContactFieldTypeDTO, string> fields = new Dictionary<EContactFieldTypeDTO, string>();
                    fields.Add(EContactFieldTypeDTO.Forename, Forename.Value);
                    fields.Add(EContactFieldTypeDTO.Surname, Surname.Value);
                    fields.Add(EContactFieldTypeDTO.Job_Title, JobTitle.Value);
                    fields.Add(EContactFieldTypeDTO.Company, Company.Value);
                    fields.Add(EContactFieldTypeDTO.Mobile, Mobile);
                    fields.Add(EContactFieldTypeDTO.Email, Email.Value);
                    
                    // The registration id comes from the session, and the card question is sent
                    // with whatever toggles the user made.
                    var editResult = await _eventRegistrationService.EditEventRegistration(_sessionManager.Registration.RegistrationId,
                        fields,
                        CardQuestion,
                        imageId);

                    // A null result means the server did not accept the edit, so the session is
                    // left as it was.
                    if (editResult != null)
                    {
                        // The session is updated before the message is sent, so listeners that
                        // read it see the new details.
                        _sessionManager.SetRegistrationDetails(editResult);
                        MessagingCenter.Send<FullUserDetailsViewModel>(this, "UserRegistrationDataChanged");
                        SavedVisible = true;
                    }
                    else
                    {
                        await _navigationManager.CurrentPage.DisplayAlert(AppResource.Global_Error, AppResource.FullUserDetails_ErrorSave, AppResource.Global_OK);
                    }
                }
            }
            catch (Exception ex)
            {
                // Upload and edit failures end here, and the exception's message is appended to
                // the localized error.
                await _navigationManager.CurrentPage.DisplayAlert(AppResource.Global_Error, $"{AppResource.FullUserDetails_ErrorSave}, error message: {ex.Message}", AppResource.Global_OK);
            }
        }

        public ImageSource UserPhoto
        {
            get
            {
                return _userPhoto;
            }
            set
            {
                _userPhoto = value;
                OnPropertyChanged("UserPhoto");
            }
        }

        public string Mobile
        {
            get
            {
                return _mobile;
            }
            set
            {
                _mobile = value;
                OnPropertyChanged("Mobile");
            }
        }

        /// <summary>
        /// Each getter builds a new command, and running it validates just that one field, for
        /// per-field feedback.
        /// </summary>
        public ICommand ValidateCompanyCommand => (new Command(() => Company.Validate()));
        public ICommand ValidateForenameCommand => (new Command(() => Forename.Validate()));
        public ICommand ValidateSurnameCommand => (new Command(() => Surname.Validate()));
        public ICommand ValidateJobTitleCommand => (new Command(() => JobTitle.Validate()));
        public ICommand ValidateEmailCommand => (new Command(() => Email.Validate()));


        public bool SavedVisible
        {
            get
            {
                return _savedVisible;
            }
            set
            {
                _savedVisible = value;
                OnPropertyChanged("SavedVisible");
            }
        }

        /// <summary>
        /// Because &amp;&amp; short-circuits, checking stops at the first failing field. For
        /// example, an empty Company leaves the other four fields unchecked on this call.
        /// </summary>
        bool Validate()
        {
            return Company.Validate() &&
                   Forename.Validate() &&
                   Surname.Validate() &&
                   JobTitle.Validate() &&
                   Email.Validate();
        }
    }
}
