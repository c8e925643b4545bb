/*
 * Exercises notifications, event info, the sponsor page and banner, and the event (data group)
 * selector through the AppTest harness. A tap is simulated by setting a collection's SelectedItem,
 * or by firing the TapGestureRecognizer of an item template built afresh. A link in a web view is
 * simulated by sending a Navigating event and reading back whether the page cancelled it. Opened
 * links, mails and calls are read from the OpenedUris, SentEmails and DialledNumbers lists. Push
 * tests reach the app's push handling through Phone.ReceivePush and Phone.OpenPush.
 */
using System.Linq;
using Plugin.Messaging;
using RenreLia.Infrastructure.CustomControls;
using RenreLia.Model.EventInfo;
using RenreLia.Model.PushNotifications;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.CustomControls;
using RenreLia.ViewModel.CustomPage;
using RenreLia.ViewModel.EventContextSelection;
using RenreLia.ViewModel.EventInfo;
using RenreLia.ViewModel.PushNotification;
using RenreLia.Views.CustomPage;
using RenreLia.Views.EventInfo;
using RenreLia.Views.Poll;
using RenreLia.Views.PushNotification;
using Xamarin.Forms;
using Xunit;

namespace RenreLia.Tests
{
    public class InfoTests : AppTest
    {
        [Fact]
        public void NotificationsShowNewestFirstAndALongOneExpandsOnATap()
        {
            LogIn();
            OpenMenu(AppResource.Home_Notifications);

            var list = ViewModel<PushNotificationViewModel>();
            // Newest first: ids descend from 3 to 1.
            Assert.Equal(new[] { 3, 2, 1 }, list.PushNotifications.Select(n => n.Id));
            // Index 1 is the middle notification, whose message is shortened with a trailing
            // ellipsis.
            var survey = list.PushNotifications[1];
            Assert.EndsWith("...", survey.MessageTruncated);
            Assert.Equal("Tech & Food Expo 2026", survey.EventName);

            // Each tap on a shortened notification toggles its long text on and off.
            Tap(survey);
            Assert.True(survey.ShowLongNotification);
            Tap(survey);
            Assert.False(survey.ShowLongNotification);
            Tap(list.PushNotifications[0]);
            // The newest notification stays collapsed after a tap.
            Assert.False(list.PushNotifications[0].ShowLongNotification);
        }

        [Fact]
        public void RedirectAreaOpensTheLinkOrThePoll()
        {
            LogIn();
            OpenMenu(AppResource.Home_Notifications);
            var list = ViewModel<PushNotificationViewModel>();
            // Only the two newest carry a redirect; the oldest is not clickable.
            Assert.Equal(new[] { true, true, false }, list.PushNotifications.Select(n => n.IsClickable));

            TapRedirect(list.PushNotifications[1]);
            // A redirect tapped in the list opens its address through Launcher exactly as stored,
            // with the registrationId value left empty.
            Assert.Equal("https://expo.example/survey?registrationId=", Xamarin.Essentials.Launcher.OpenedUris.Last());

            // A link that is no absolute address opens nothing.
            list.PushNotifications[1].RedirectUrl = "expo.example/survey";
            TapRedirect(list.PushNotifications[1]);
            // Still only the address from before: Single fails if the relative link had been
            // launched as well.
            Assert.Single(Xamarin.Essentials.Launcher.OpenedUris);

            TapRedirect(list.PushNotifications[0]);
            // The newest notification's redirect leads to a poll instead of a link.
            Phone.WaitFor(() => Phone.VisiblePage is PollPage);
        }

        [Fact]
        public void ReceivedThenOpenedLinkNotificationOpensTheBrowserWithTheRegistrationId()
        {
            // Counted before login, so the check shows that login registers for push exactly once.
            var registrations = Phone.PushRegistrations;
            LogIn();
            Assert.Equal(registrations + 1, Phone.PushRegistrations);

            Phone.ReceivePush("Doors open in ten minutes").Wait();
            Phone.OpenPush("0", "https://expo.example/survey?registrationId=").Wait();
            // A "0" push with a link opens the browser with SmithId filled into the link's empty
            // registrationId value.
            Assert.Equal("https://expo.example/survey?registrationId=" + SmithId, Xamarin.Essentials.Browser.OpenedUris.Last().ToString());

            // A push with neither value opens the notification list.
            Phone.OpenPush(null, null).Wait();
            Phone.WaitFor(() => Phone.VisiblePage is PushNotificationPage && Phone.IsIdle);
            var received = ViewModel<PushNotificationViewModel>().PushNotifications.Single(n => n.Message == "Doors open in ten minutes");
            // The notification received just above shows as 0 minutes old.
            Assert.Equal("0 " + AppResource.PushNotifications_MinutesAgo, received.TimeElapsed);
        }

        [Fact]
        public void OpenedNotificationGoesToThePollFirstAndToTheLoginPageWhenLoggedOut()
        {
            LogIn();
            Phone.OpenPush("1", "https://expo.example/").Wait();
            // A "1" push opens the poll page even though a link is also given.
            Phone.WaitFor(() => Phone.VisiblePage is PollPage && Phone.IsIdle);

            // A restart with the push-redirect flag set lands on the notification list.
            StartApp(isPushNotificationRedirect: true);
            Phone.WaitFor(() => Phone.VisiblePage is PushNotificationPage && Phone.IsIdle);

            OpenMenu(AppResource.Global_Logout);
            Phone.OpenPush(null, "https://expo.example/").Wait();
            // Once logged out, an opened push leads only to the login page, with no master page
            // around it.
            Phone.WaitFor(() => Phone.Describe() == "NavigationPage > LoginRegistrationPage");
        }

        [Fact]
        public void EventInfoDetailsHandMailtoAndTelLinksToTheMessaging()
        {
            LogIn();
            Outdate<EventInfoDTO>(info => info.Name == "Help desk");
            OpenMenu(AppResource.Home_EventInfo);
            var infos = ViewModel<EventInfoViewModel>().EventInfos;
            // Outdate is applied to the help-desk entry, yet the list still shows it, after the
            // opening-hours entry.
            Assert.Equal(new[] { "Opening hours", "Help desk" }, infos.Select(i => i.Name));

            // Selecting an item opens its details page.
            Phone.Invoke(() => Collection(Phone.VisiblePage).SelectedItem = infos[0]);
            Phone.WaitFor(() => Phone.VisiblePage is EventInfoDetailsPage && Phone.IsIdle);
            var web = Phone.Invoke(() => Phone.VisiblePage.FindByName<WebView>("eventInfoDetails"));
            Assert.Contains("Doors open 09:00 to 17:00.", Phone.Invoke(() => ((HtmlWebViewSource)web.Source).Html));

            // Mailto and tel links are taken over and passed, scheme stripped, to the mail
            // composer and the dialler.
            Assert.True(Navigate(web, "mailto:info@expo.example"));
            Assert.Equal(new[] { "info@expo.example" }, CrossMessaging.SentEmails.Last().To);
            Assert.True(Navigate(web, "tel:+441234567890"));
            Assert.Equal("+441234567890", CrossMessaging.DialledNumbers.Last());
            // A plain web link is not cancelled; the web view follows it itself.
            Assert.False(Navigate(web, "https://expo.example/"));
        }

        [Fact]
        public void SponsorPageShowsItsSettingsHtml()
        {
            LogIn();
            OpenMenu(AppResource.Home_Sponsor);

            Assert.Contains("<h1>Our sponsor</h1>", ViewModel<CustomPageViewModel>().Content.Html);
        }

        [Fact]
        public void SponsorBannerShowsItsImageAndOpensTheRedirectPage()
        {
            LogIn();
            var seminars = OpenMenu(AppResource.Home_Program);
            var banner = Phone.Invoke(() => Find<SponsorBanner>(seminars));
            var bannerModel = (SponsorBannerViewModel)Phone.Invoke(() => banner.BindingContext);
            // The banner shows only after loading, so the test waits before reading its source.
            Phone.WaitFor(() => banner.IsVisible);
            // The image comes from the service's image endpoint with the banner image's id.
            Assert.Equal(ServiceUrl + "image/get/f4000000-0000-0000-0000-000000000003", Phone.Invoke(() => ((UriImageSource)banner.Source).Uri.ToString()));

            // Calls the click handler directly; it opens a CustomPage titled as the sponsor
            // redirect page.
            Phone.Invoke(() => bannerModel.OnSponsorImageClick());
            Phone.WaitFor(() => Phone.VisiblePage is CustomPage && Phone.IsIdle);
            Assert.Equal(AppResource.SponsorBannerRedirectPage_Title, Phone.VisiblePage.Title);
            Assert.Contains("<p>Sponsored by Acme Robotics</p>", ViewModel<CustomPageViewModel>().Content.Html);
        }

        [Fact]
        public void ChoosingADataGroupNarrowsTheExhibitorList()
        {
            LogIn();
            var exhibitors = OpenMenu(AppResource.Home_ExhibitorsList);
            var bar = Phone.Invoke(() => Find<EventContextSelection>(exhibitors));
            var barModel = (EventContextSelectionViewModel)Phone.Invoke(() => bar.BindingContext);
            Assert.True(Phone.Invoke(() => bar.IsVisible));
            // With no group chosen the bar shows the all-events text upper-cased, and all three
            // exhibitors are listed.
            Assert.Equal(AppResource.EventSelection_SelectedAllEvents.ToUpper(), barModel.SelectedEvent);
            Assert.Equal(3, ExhibitorNames().Count);

            ChooseDataGroup(barModel, "Robotics Expo");
            Assert.Equal(new[] { "Acme Robotics", "Cloud Nine Software" }, ExhibitorNames());
            // The bar shows the currently-viewing prefix and the event name, all upper-cased.
            Assert.Equal($"{AppResource.EventSelection_CurrentlyViewing} Robotics Expo".ToUpper(), barModel.SelectedEvent);

            // Choosing null goes back to all events and all three exhibitors.
            ChooseDataGroup(barModel, null);
            Assert.Equal(3, ExhibitorNames().Count);
            Assert.Equal(AppResource.EventSelection_SelectedAllEvents.ToUpper(), barModel.SelectedEvent);
        }

        private static CollectionView Collection(Page page) => Find<CollectionView>(page);

        /// <summary>A tap on a notification of the list (the list uses its selection as a tap).</summary>
        private static void Tap(PushNotification notification)
        {
            Phone.Invoke(() => Collection(Phone.VisiblePage).SelectedItem = notification);
            // Waits for the toggle or navigation that the selection triggers.
            Phone.WaitFor(() => Phone.IsIdle);
        }

        /// <summary>A tap on the notification's redirect area, as its item template draws it.</summary>
        private static void TapRedirect(PushNotification notification)
        {
            Phone.Invoke(() =>
            {
                // A new item is built from the collection's template and bound to the
                // notification, so the tap reaches the same handler without finding the rendered
                // item.
                var item = (StackLayout)Collection(Phone.VisiblePage).ItemTemplate.CreateContent();
                item.BindingContext = notification;
                // The redirect area is the single StackLayout child of the item's first Grid that
                // has a gesture recognizer; Single fails on none or several.
                var area = ((Grid)item.Children[0]).Children.OfType<StackLayout>().Single(c => c.GestureRecognizers.Any());
                ((TapGestureRecognizer)area.GestureRecognizers[0]).SendTapped(area);
            });
            Phone.WaitFor(() => Phone.IsIdle);
        }

        /// <summary>The web view is asked to follow a link; true when the page took it over.</summary>
        private static bool Navigate(WebView web, string url) => Phone.Invoke(() =>
        {
            var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, web.Source, url);
            ((IWebViewController)web).SendNavigating(args);
            // Cancel is true only when the page's Navigating handler took the link over.
            return args.Cancel;
        });
    }
}
