using System.Linq;
using RenreLia.Infrastructure.Scanner;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.Services;
using RenreLia.ViewModel.Login;
using RenreLia.Views.Login;
using RenreLia.Views.Scanner;
using Xunit;

namespace RenreLia.Tests
{
    public class BadgeLoginTests : AppTest
    {
        /// <summary>
        /// The venue's settings (ShowScanToLogin) are stored by a first login; after logout the
        /// login page offers the badge link, which opens the scanner.
        /// </summary>
        private static void ScanBadge(string badgeId) => Scan(QrCodeEncryptor.Encrypt(new QrCode { BId = badgeId }));

        private static void Scan(string code)
        {
            // The first login stores the venue's settings; without it the restarted app has none,
            // and the assertion on ShowScanToLogin fails.
            LogIn();
            OpenMenu(AppResource.Global_Logout);
            // Restarting after logout gives a fresh start that lands on the login page.
            StartApp();
            var login = ViewModel<LoginRegistrationViewModel>();
            Assert.True(login.ShowScanToLogin);
            Phone.Invoke(() => login.LoginUsingBadgeCommand.Execute(null));
            Phone.WaitFor(() => Phone.VisiblePage is ScannerPage);

            // The assertion fails if the scanner does not take the code.
            Assert.True(Phone.ShowCode(code));
            // Waiting only for idle could stop on the page shown while the badge login is still
            // running, so the wait also lasts until that page is gone.
            Phone.WaitFor(() => Phone.IsIdle && !(Phone.VisiblePage is BadgeLoginBackgroundPage), 30000);
        }

        [Fact]
        public void ScannedBadgeLogsThatVisitorIn()
        {
            ScanBadge("B1002");

            // A MasterPage as the main page means the login went through; the surname then shows
            // the session holds the scanned visitor.
            Assert.IsType<MasterPage>(Phone.App.MainPage);
            Assert.Equal("Jones", Phone.Invoke(() => new SessionManager().Registration.Surname));
        }

        [Fact]
        public void UnknownBadgeShowsTheErrorPageAndGoBackReturnsToLogin()
        {
            ScanBadge("NOBODY");

            // The error page stands alone in its navigation page, with no login page beneath it.
            Assert.Equal("NavigationPage > BadgeLoginErrorPage", Phone.Describe());
            var error = ViewModel<BadgeLoginErrorViewModel>();
            Assert.False(string.IsNullOrEmpty(error.ErrorMessage));

            Phone.Invoke(() => error.GoBackCommand.Execute(null));
            Phone.WaitFor(() => Phone.VisiblePage is LoginRegistrationPage);
        }

        [Fact]
        public void AWebAddressIsNoBadgeTheScannerClosesAndTheButtonScansAgain()
        {
            Scan("https://expo.example/");

            // Text that is not a badge gets the invalid code alert and leaves the user on the
            // login page rather than the error page.
            Assert.Equal(AppResource.Global_InvalidQrCode, Phone.Alerts.Last().Message);
            Assert.IsType<LoginRegistrationPage>(Phone.VisiblePage);
            Phone.Invoke(() => ViewModel<LoginRegistrationViewModel>().LoginUsingBadgeCommand.Execute(null));
            Phone.WaitFor(() => Phone.VisiblePage is ScannerPage);
        }
    }
}
