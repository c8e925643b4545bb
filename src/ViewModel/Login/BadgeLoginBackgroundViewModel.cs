/*
 * Runs a badge login while a loading popup is shown. InitViewModel sends BadgeId to the
 * authentication service and then branches on the result. On success it completes the login
 * through the login manager, passing it the same popup, and makes MasterPage the main page. On
 * failure it swaps the current page for a BadgeLoginErrorPage. BadgeId is read when InitViewModel
 * runs, so it has to be set before then.
 */
using RenreLia.Interfaces;
using RenreLia.Resources;
using RenreLia.Views;
using RenreLia.Views.Login;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using RenreLia.Model.Authentication;

namespace RenreLia.ViewModel.Login
{
    public class BadgeLoginBackgroundViewModel : BaseViewModel
    {
        #region Private Members

        private readonly IConfigurationService _configurationService;
        private readonly ILoginManager _loginManager;
        private readonly IAuthenticationService _authenticationService;
        private readonly INavigationManager _navigationManager;
        #endregion

        #region Constructor

        public BadgeLoginBackgroundViewModel(
            IConfigurationService configurationService, 
            ILoginManager loginManager,
            IAuthenticationService authenticationService, 
            INavigationManager navigationManager,
            ISessionManager sessionManager
            ) : base(configurationService, sessionManager, false, true)
        {
            _configurationService = configurationService;
            _loginManager = loginManager;
            _authenticationService = authenticationService;
            _navigationManager = navigationManager;
        }

        #endregion

        protected override async Task InitViewModel()
        {
            // The using block disposes the popup on both branches and when an exception is thrown.
            using (CustomActivityIndicator popup = new CustomActivityIndicator(AppResource.Global_Loading))
            {
                await popup.Show();

                LoginResultDTO loginResult = await _authenticationService.Login(BadgeId);

                if (loginResult.IsSuccess)
                {
                    // Receives the popup that is still on screen, so the rest of the login runs
                    // behind the same loading indicator.
                    await _loginManager.Login(popup);

                    _navigationManager.SetMainPage(new MasterPage());
                }
                else
                {
                    // Expects CurrentPage to be a NavigationPage. The error page is inserted under
                    // the page on top, and the pop below then removes that page, so the error
                    // replaces it. If the service sends no message, a fixed resource text is shown
                    // instead.
                    _navigationManager.Navigation.InsertPageBefore(new BadgeLoginErrorPage(loginResult.Message ?? AppResource.LoginRegistration_SurnameRegcodeValidation), (_navigationManager.CurrentPage as NavigationPage).CurrentPage);
                    await _navigationManager.Navigation.PopAsync();
                }
            }
        }

        private string _badgeId;
        public string BadgeId
        {
            get { return _badgeId; }
            set
            {
                // Raises change notification so any view bound to BadgeId sees the new value.
                _badgeId = value;
                OnPropertyChanged(nameof(BadgeId));
            }
        }
    }
}
