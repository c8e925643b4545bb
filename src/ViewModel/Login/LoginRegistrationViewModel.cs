/*
 * Validates both fields, then calls the authentication service behind a please-wait indicator. On
 * failure it shows the returned message or a default. On success it runs the login manager with
 * the same indicator and then sets the main page. The badge route first checks the camera
 * permission and then opens the scanner as a modal page. A local setting read at init decides
 * whether the badge route is offered.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Permissions.Abstractions;
using RenreLia.Infrastructure.Validation;
using RenreLia.Interfaces;
using RenreLia.Model.Configuration;
using RenreLia.Resources;
using RenreLia.Views.Login;
using RenreLia.Views.Scanner;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Login
{
    /// <summary>
    /// Logs in with surname and registration code, downloads the event behind the indicator and
    /// opens the main page; the badge link opens the scanner.
    /// </summary>
    public class LoginRegistrationViewModel : BaseViewModel
    {
        private readonly IConfigurationService _configurationService;
        private readonly IAuthenticationService _authenticationService;
        private readonly ILoginManager _loginManager;
        private readonly INavigationManager _navigationManager;
        private readonly IPermissionManager _permissionManager;
        private string _errorMessage;
        private bool _showScanToLogin;

        public LoginRegistrationViewModel(IConfigurationService configurationService, ISessionManager sessionManager,
            IAuthenticationService authenticationService, ILoginManager loginManager, INavigationManager navigationManager,
            IPermissionManager permissionManager) : base(configurationService, sessionManager, false, true)
        {
            _configurationService = configurationService;
            _authenticationService = authenticationService;
            _loginManager = loginManager;
            _navigationManager = navigationManager;
            _permissionManager = permissionManager;

            LoginCommand = new Command(async () => await Login());
            LoginUsingBadgeCommand = new Command(async () => await LoginUsingBadge());
        }

        /// <summary>
        /// Each field has a required rule with its own message, and Login checks both rules before
        /// any network call.
        /// </summary>
        public ValidatableObject<string> Username { get; } = new ValidatableObject<string>(new RequiredValidationRule(AppResource.LoginRegistration_UsernameIsRequired));
        public ValidatableObject<string> Password { get; } = new ValidatableObject<string>(new RequiredValidationRule(AppResource.LoginRegistration_PasswordIsRequired));

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value); }
        }

        public bool ShowScanToLogin
        {
            get { return _showScanToLogin; }
            set { SetProperty(ref _showScanToLogin, value); }
        }

        public ICommand LoginCommand { get; }
        public ICommand LoginUsingBadgeCommand { get; }

        protected override async Task InitViewModel()
        {
            // Comparing with true turns a null or false setting into false, so the badge option
            // appears only when the setting is exactly true.
            ShowScanToLogin = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.ShowScanToLogin) == true;
        }

        private async Task Login()
        {
            // Clears the last error first, so a failed validation does not leave an older server
            // message on screen.
            ErrorMessage = null;
            // Username is validated into a variable before the condition, so both fields are
            // always validated and both can show their messages. Inside the || alone, a failing
            // Password check would skip the Username check.
            var isUsernameValid = Username.Validate();
            if (!Password.Validate() || !isUsernameValid)
            {
                return;
            }

            // The using block disposes the indicator on every exit, including the early return
            // after a failed login.
            using (var indicator = new CustomActivityIndicator(AppResource.Global_PleaseWait))
            {
                await indicator.Show();
                var loginResult = await _authenticationService.Login(Username.Value, Password.Value);
                if (!loginResult.IsSuccess)
                {
                    // Falls back to the default surname and registration code message when the
                    // result carries none.
                    ErrorMessage = loginResult.Message ?? AppResource.LoginRegistration_SurnameRegcodeValidation;
                    return;
                }

                // The login manager gets the same indicator, so it can change the shown message
                // while it works.
                await _loginManager.Login(indicator);
            }
            // Reached only after a successful login and after the indicator has been disposed.
            _navigationManager.SetMainPage(new MasterPage());
        }

        private async Task LoginUsingBadge()
        {
            // On refusal, the permission manager has already shown the not-granted message, so
            // nothing more happens here.
            if (await _permissionManager.CheckAndAskIfNeeded(AppResource.Global_CameraPermissionToScanBadge, AppResource.Global_PermissionNotGranted, Permission.Camera))
            {
                // The scanner opens as a modal page; BadgeLoginScannerViewModel pops it after a
                // scan or on cancel.
                await _navigationManager.Navigation.PushModalAsync(new ScannerPage(new BadgeLoginScannerView(), _navigationManager.Navigation));
            }
        }
    }
}
