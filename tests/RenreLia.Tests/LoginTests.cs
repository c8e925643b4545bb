/*
 * Covers login, logout, restart and the menus through the AppTest harness. The tests check whether
 * the app starts on the login page or the master page, and how server errors and empty-field
 * validation show. They also check how the side menu and the home tiles are built from what login
 * stored. Some tests change the local database through ConnectionManager.Connection and reopen a
 * page or rebuild the menu to see the effect.
 */
using System.Linq;
using RenreLia.Infrastructure.CustomControls;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Model.Configuration;
using RenreLia.Model.Menu;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.HomePage;
using RenreLia.ViewModel.Login;
using RenreLia.Views.Exhibitor;
using RenreLia.Views.Login;
using RenreLia.Views.Meetup;
using Xamarin.Forms;
using Xunit;

namespace RenreLia.Tests
{
    public class LoginTests : AppTest
    {
        [Fact]
        public void FirstStartShowsTheLoginPage()
        {
            StartApp();

            // Without a session, the login page sits in a plain navigation page with no master
            // page.
            Assert.Equal("NavigationPage > LoginRegistrationPage", Phone.Describe());
        }

        [Fact]
        public void LoginDownloadsTheEventAndOpensTheMenuOfStoredEntries()
        {
            LogIn();

            Assert.IsType<MasterPage>(Phone.App.MainPage);
            Assert.Equal("Alice", Phone.Invoke(() => Master.MenuPage.UserFirstNameLabel.Text));
            var titles = Phone.Invoke(() => Master.MenuPage.MenuViewModel.MasterPageItems.Select(i => i.Title).ToList());
            // The stored menu starts with home, exhibitors and program and ends with logout, 19
            // entries in all.
            Assert.Equal(new[] { AppResource.Menu_HomePage, AppResource.Home_ExhibitorsList, AppResource.Home_Program }, titles.Take(3));
            Assert.Equal(AppResource.Global_Logout, titles.Last());
            Assert.Equal(19, titles.Count);
        }

        [Fact]
        public void WrongCodeShowsTheServersMessageAndStaysOnTheLoginPage()
        {
            StartApp();
            TypeAndLogin("Smith", "WRONG");

            Assert.IsType<LoginRegistrationPage>(Phone.VisiblePage);
            // The text comes from the server, so only its presence is checked.
            Assert.False(string.IsNullOrEmpty(ViewModel<LoginRegistrationViewModel>().ErrorMessage));
        }

        [Fact]
        public void EmptyFieldsShowTheirValidationMessages()
        {
            StartApp();
            TypeAndLogin("", "");

            var login = ViewModel<LoginRegistrationViewModel>();
            Assert.Equal(new[] { AppResource.LoginRegistration_UsernameIsRequired }, login.Username.Errors);
            Assert.Equal(new[] { AppResource.LoginRegistration_PasswordIsRequired }, login.Password.Errors);
            // When field validation fails, the general error message stays null.
            Assert.Null(login.ErrorMessage);
        }

        [Fact]
        public void HomeTilesArePlacedFromTheStoredPositions()
        {
            LogIn();

            var tiles = Phone.Invoke(() => Find<Grid>(Phone.VisiblePage).Children
                .Select(c => (HomePageMenuItemViewModel)c.BindingContext).ToList());
            // Each home tile is a child of the page's grid bound to a HomePageMenuItemViewModel;
            // eight are stored.
            Assert.Equal(8, tiles.Count);
            var exhibitor = tiles.Single(t => t.Label == AppResource.Home_ExhibitorsList);
            Assert.Equal((0, 0), (exhibitor.Row, exhibitor.Column));
            var meetup = tiles.Single(t => t.PageToOpen == typeof(MeetupPage));
            Assert.Equal((1, 1), (meetup.Row, meetup.Column));
            // The meetup tile's label carries the pending count in brackets.
            Assert.Equal(AppResource.Home_Meetup + " (1)", meetup.Label);

            Phone.Invoke(() => exhibitor.Command.Execute(exhibitor.PageToOpen));
            Phone.WaitFor(() => Phone.VisiblePage is ExhibitorPage);

            // Back on the home page, the tiles are placed once more, not added to the old ones.
            Phone.Invoke(() => Phone.VisiblePage.Navigation.PopAsync());
            Phone.WaitFor(() => Phone.VisiblePage is HomePage && Phone.IsIdle);
            // Same count of eight after the round trip.
            Assert.Equal(8, Phone.Invoke(() => Find<Grid>(Phone.VisiblePage).Children.Count));
        }

        [Fact]
        public void HomePageWelcomesToTheEventWhileTheSettingIsOn()
        {
            LogIn();

            var welcome = Phone.Invoke(() => Find<EventNameOnHomePage>(Phone.VisiblePage));
            Phone.WaitFor(() => welcome.IsVisible);
            Assert.Equal(AppResource.MenuPage_Welcome + "Tech & Food Expo 2026", Phone.Invoke(() => welcome.EventNameLabel.FormattedText.ToString()));

            // Writes the setting straight to the local database; Wait blocks until the write is
            // done, so the home page reopened next reads the new value.
            ConnectionManager.Connection.InsertOrReplaceAsync(new SettingValueDTO { SettingTypeId = (int)ESettingType.ShowEventNameOnHomePage, Value = "false" }).Wait();
            OpenMenu(AppResource.Menu_HomePage);
            Assert.False(Phone.Invoke(() => Find<EventNameOnHomePage>(Phone.VisiblePage).IsVisible));
        }

        [Fact]
        public void MenuEntryOpensItsPageAsTheDetailWithThePendingCount()
        {
            LogIn();

            var meetupEntry = Phone.Invoke(() => Master.MenuPage.MenuViewModel.MasterPageItems.Single(i => i.TargetType == typeof(MeetupPage)));
            // The meetup menu entry shows the new-items text with the pending count.
            Assert.Equal(AppResource.Global_New + " (1)", meetupEntry.Label);

            OpenMenu(AppResource.Home_ExhibitorsList);

            Assert.Equal("MasterPage > NavigationPage > ExhibitorPage", Phone.Describe());
        }

        [Fact]
        public void DefaultMenuWhenNoneIsStored()
        {
            LogIn();
            // With every stored menu item deleted, BuildMenu falls back to 12 default entries, the
            // first being the community page.
            ConnectionManager.Connection.DeleteAllAsync<MenuItemDTO>().Wait();

            var menu = Master.MenuPage.MenuViewModel;
            // BuildMenu's Task is started on the UI thread, and Wait blocks the test until the
            // menu is rebuilt.
            Phone.Invoke(() => menu.BuildMenu()).Wait();

            Assert.Equal(12, menu.MasterPageItems.Count);
            Assert.Equal(AppResource.Home_Community, menu.MasterPageItems[0].Title);
        }

        [Fact]
        public void LogoutThenRestartShowsTheLoginPage()
        {
            LogIn();

            OpenMenu(AppResource.Global_Logout);
            Assert.Equal("NavigationPage > LoginRegistrationPage", Phone.Describe());

            StartApp();
            // A restart after logout still shows the login page, so logout cleared the session.
            Assert.Equal("NavigationPage > LoginRegistrationPage", Phone.Describe());
        }

        [Fact]
        public void RestartWithASessionOpensTheMainPage()
        {
            LogIn();

            StartApp();

            // With a session, the restart skips login; the wait allows the main page to appear
            // asynchronously.
            Phone.WaitFor(() => Phone.App.MainPage is MasterPage && Phone.VisiblePage is HomePage);
        }
    }
}
