/*
 * Backs the page shown after a failed badge login and offers two ways out. GoBack simply pops this
 * page. TryAgain asks for camera permission. If it is granted, it opens the badge scanner as a
 * modal page and then removes this error page from the navigation stack underneath. ErrorMessage
 * holds the text to show, with change notification for binding.
 */
using RenreLia.Interfaces;
using RenreLia.Resources;
using RenreLia.Views;
using RenreLia.Views.Login;
using RenreLia.Views.Scanner;
using Plugin.Permissions.Abstractions;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Login
{
    public class BadgeLoginErrorViewModel : BaseViewModel
    {
        #region Private Members

        private readonly IConfigurationService _configurationService;
        private readonly INavigationManager _navigationManager;
        private readonly IPermissionManager _permissionManager;

        #endregion

        #region Constructor

        public BadgeLoginErrorViewModel(  
            IConfigurationService configurationService,
            INavigationManager navigationManager,
            ISessionManager sessionManager,
            IPermissionManager permissionManager) 
            : base(configurationService, sessionManager, false, true)
        {
            _configurationService = configurationService;
            _navigationManager = navigationManager;
            _permissionManager = permissionManager;

            #region Commands

            TryAgainCommand = new Command(TryAgain);
            GoBackCommand = new Command(GoBack);

            #endregion
        }

        #endregion

        #region Commands

        /// <summary>
        /// Pops the regular stack, not a modal page, leaving whatever page was below the error
        /// page.
        /// </summary>
        async void GoBack()
        {
            await _navigationManager.Navigation.PopAsync();
        }

        /// <summary>
        /// If camera permission is refused, nothing is pushed and the error page stays on screen.
        /// </summary>
        async void TryAgain()
        {
            // Ask devices permissions if needed
            if (await _permissionManager.CheckAndAskIfNeeded(AppResource.Global_CameraPermissionToScanBadge, AppResource.Global_PermissionNotGranted, Permission.Camera))
            {
                await _navigationManager.Navigation.PushModalAsync(new ScannerPage(new BadgeLoginScannerView(), _navigationManager.Navigation));
                // Pops the regular navigation stack rather than the modal just pushed, so once the
                // scanner closes the user does not return to this error page.
                await _navigationManager.Navigation.PopAsync();
            }
        }
        #endregion

        #region Properties

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                // Raises change notification so a bound label updates when the message is
                // replaced.
                OnPropertyChanged(nameof(ErrorMessage));
            }
        }
        #endregion

        #region Commands Getter

        public ICommand TryAgainCommand { get; }

        public ICommand GoBackCommand { get; }

        #endregion
    }
}
