/*
 * Drives the exhibitor screens end to end through the AppTest harness. Each test logs in, opens a
 * page from the menu or a toolbar icon, and acts on a control or view model on the UI thread
 * through Phone.Invoke. It then waits for Phone.IsIdle before asserting. The checks cover the
 * grouped list and search, favourites, product filtering, meet-the-buyer targeting, ratings, the
 * floor plan and a floor-plan download retried after a failure. Favourites are read back from the
 * service over HTTP as well as from the app, so the tests see what was posted and not only the
 * local state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Connectivity;
using RenreLia.Infrastructure.CustomControls;
using RenreLia.Interfaces;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.EventContextSelection;
using RenreLia.ViewModel.Exhibitor;
using RenreLia.ViewModel.FloorPlan;
using RenreLia.ViewModel.Rating;
using RenreLia.Views.Exhibitor;
using Unity;
using Xamarin.Forms;
using Xunit;

namespace RenreLia.Tests
{
    public class ExhibitorTests : AppTest
    {
        /// <summary>
        /// Ids compared with the server's favourites; because ServerFavourites sorts its ids,
        /// expected arrays list these two in ascending Guid order.
        /// </summary>
        private static readonly Guid Acme = new Guid("b0000000-0000-0000-0000-000000000001");
        private static readonly Guid BlueOcean = new Guid("b0000000-0000-0000-0000-000000000002");

        [Fact]
        public void ListIsGroupedByLetterMarksTheSponsorAndSearchFiltersByName()
        {
            LogIn();
            var page = OpenMenu(AppResource.Home_ExhibitorsList);
            var list = ViewModel<ExhibitorViewModel>();
            // Each group puts its FirstLetter before every name it holds, so this one array checks
            // grouping and order together: three groups of one exhibitor each.
            Assert.Equal(new[] { "A: Acme Robotics", "B: Blue Ocean Foods", "C: Cloud Nine Software" },
                list.Exhibitors.SelectMany(g => g.Select(e => $"{g.FirstLetter}: {e.Name}")));
            Assert.True(list.EnableHighlightingSponsors);
            // Exactly one exhibitor of the whole list carries the sponsor flag.
            Assert.Equal(new[] { "Acme Robotics" }, list.Exhibitors.SelectMany(g => g).Where(e => e.IsSponsor).Select(e => e.Name));

            // The search icon only reveals the search bar; the text is typed afterwards on the UI
            // thread.
            Toolbar(page, "search.png");
            Assert.True(list.SearchVisible);
            // Upper-case query against a mixed-case name, so the match must ignore case.
            Phone.Invoke(() => Find<SearchBar>(page).Text = "OCEAN");
            // Filtering finishes asynchronously, so the test polls until one name is left and the
            // phone is idle rather than asserting at once.
            Phone.WaitFor(() => ExhibitorNames().Count == 1 && Phone.IsIdle);
            Assert.Equal(new[] { "Blue Ocean Foods" }, ExhibitorNames());
        }

        [Fact]
        public void RowHeartAddsAFavouriteShownInFavouritesOnlyAndOnTheServer()
        {
            LogIn();
            var page = OpenMenu(AppResource.Home_ExhibitorsList);
            // The heart is the visible Image that has a gesture recognizer in row 0 of group 0,
            // the first exhibitor; Cell reaches that row through the list's templated items.
            var heart = Phone.Invoke(() => Find<Image>(Cell(0, 0).View, i => i.IsVisible && i.GestureRecognizers.Any()));
            Phone.Invoke(() => ((TapGestureRecognizer)heart.GestureRecognizers[0]).SendTapped(heart));
            Phone.WaitFor(() => Phone.IsIdle);
            // The tapped exhibitor joins the one that is already a favourite, so the sorted server
            // list holds both ids.
            Assert.Equal(new[] { Acme, BlueOcean }, ServerFavourites());

            // The empty-heart icon switches the list to favourites only, and the icon then becomes
            // the filled heart.
            Toolbar(page, "favoriteHeartEmpty.png");
            Phone.WaitFor(() => ExhibitorNames().Count == 2 && Phone.IsIdle);
            Assert.Equal(new[] { "Acme Robotics", "Blue Ocean Foods" }, ExhibitorNames());
            // SingleOrDefault yields null when no toolbar item has the filled-heart file, so
            // NotNull proves the icon was swapped.
            Assert.NotNull(Phone.Invoke(() => page.ToolbarItems.SingleOrDefault(i => ((FileImageSource)i.IconImageSource).File == "favoriteHeart.png")));
        }

        [Fact]
        public void ARemovedFavouriteIsNoLongerPostedNorListed()
        {
            LogIn();
            var details = OpenExhibitorDetails("Blue Ocean Foods");
            // Precondition: this exhibitor starts as a favourite, so the removal below has
            // something to remove.
            Assert.True(details.Exhibitor.Profile.IsFavourite);

            Phone.Invoke(() => details.RemoveFavouriteCommand.Execute(null));
            Phone.WaitFor(() => Phone.IsIdle);

            // The favourite must be gone in two places: the server, read over HTTP, and the app's
            // own IExhibitorService resolved from the container.
            Assert.DoesNotContain(BlueOcean, ServerFavourites());
            var service = App.Container.Resolve<IExhibitorService>();
            Assert.DoesNotContain(BlueOcean, Phone.Invoke(() => service.GetFavouriteExhibitors()).Result.Select(e => e.Id));
        }

        [Fact]
        public void ProductFilterNeedsAnEventAndNarrowsTheListToOneProductOfIt()
        {
            LogIn();
            var page = OpenMenu(AppResource.Home_ExhibitorsList);
            Toolbar(page, "searchByProducts.png");
            // With no event chosen the product filter does not open; it raises this alert instead.
            Assert.Equal(AppResource.Exhibitor_SelectEvent, Phone.Alerts.Last().Message);

            // The event bar's view model is the BindingContext of the page's EventContextSelection
            // control.
            ChooseDataGroup((EventContextSelectionViewModel)Phone.Invoke(() => Find<EventContextSelection>(page).BindingContext), "Robotics Expo");

            Toolbar(page, "searchByProducts.png");
            Phone.WaitFor(() => Phone.VisiblePage is FilterByProductsPage && Phone.IsIdle);
            var products = ViewModel<FilterByProductsViewModel>().ExhibitorProducts;
            // The localized select-all entry comes first and the chosen event's products follow
            // it, so row 2 is the third entry, the software product.
            Assert.Equal(new[] { AppResource.Global_SelectAll, "Robots", "Software" }, products.Select(p => p.Name));
            Phone.Invoke(() => Find<ListView>(Phone.VisiblePage).NotifyRowTapped(2, null));
            Phone.WaitFor(() => Phone.VisiblePage is ExhibitorPage && Phone.IsIdle);

            // After the tap the filter page closes back to the exhibitor list, which now holds
            // only exhibitors of that product.
            Assert.Equal(new[] { "Cloud Nine Software" }, ExhibitorNames());
        }

        [Fact]
        public void MeetTheBuyerListsOnlyTheExhibitorsTargetedForTheBadgeType()
        {
            // A second account whose badge type targets two of the three exhibitors.
            LogIn("Jones", "JONES2");
            OpenMenu(AppResource.Home_MeetTheBuyer);

            var list = ViewModel<ExhibitorViewModel>();
            Assert.True(list.MeetupExhibitors);
            // In meet-the-buyer mode the list is flagged MeetupExhibitors and hides the
            // favourites-only filter.
            Assert.False(list.ShowFavouriteExhibitorsFilter);
            Assert.Equal(new[] { "Acme Robotics", "Cloud Nine Software" }, ExhibitorNames());
        }

        [Fact]
        public void ABadgeTypeWithNoTargetsGetsNeitherMeetTheBuyerNorArrangeMeetingAndOfflineGetsNoWifi()
        {
            // An account whose badge type has no meeting targets.
            LogIn("Brown", "BROWN3");
            OpenMenu(AppResource.Home_MeetTheBuyer);
            // Phone.Describe gives the page stack joined by " > ", so this pins the not-available
            // page as the detail inside the master page.
            Assert.Equal("MasterPage > NavigationPage > FunctionalityNotAvailablePage", Phone.Describe());

            Assert.False(OpenExhibitorDetails("Acme Robotics").EnableVisitorToExhibitorMeetings);

            // CrossConnectivity.Current is static and shared by every test, so the finally block
            // always turns the connection back on.
            CrossConnectivity.Current.IsConnected = false;
            try
            {
                OpenMenu(AppResource.Home_MeetTheBuyer);
                // Offline, the same entry shows the no-wifi page, which wins over the badge-type
                // check that would otherwise apply.
                Assert.Equal("MasterPage > NavigationPage > NoWifiPage", Phone.Describe());
            }
            finally
            {
                CrossConnectivity.Current.IsConnected = true;
            }
        }

        [Fact]
        public void DetailsRatingIsPostedAndKeptAndTheWebsiteOpens()
        {
            LogIn();
            var details = OpenExhibitorDetails("Acme Robotics");
            Assert.True(details.EnableExhibitorsRating);

            Phone.Invoke(() => details.OpenReviewCommand.Execute(null));
            // The review opens as a popup, not a page, so the wait watches Phone.TopPopup.
            Phone.WaitFor(() => Phone.TopPopup is RatePage && Phone.IsIdle);
            var popup = Phone.TopPopup;
            var rate = (RatePageViewModel)Phone.Invoke(() => popup.BindingContext);
            Phone.Invoke(() =>
            {
                rate.Rating = 4;
                // The popup itself is the command's parameter; the wait below expects TopPopup to
                // become null once it is submitted.
                rate.SubmitCommand.Execute(popup);
            });
            Phone.WaitFor(() => Phone.TopPopup == null && Phone.IsIdle);
            var service = App.Container.Resolve<IExhibitorService>();
            // Reading the exhibitor back through the service shows the rating 4 was kept locally.
            var stored = Phone.Invoke(() => service.GetExhibitor(Acme)).Result;
            Assert.Equal(4, stored.Profile.Rating);

            // Opens are counted before and after, so earlier opens of the site do not matter:
            // exactly one more is expected.
            var opened = Phone.OpenedUris.Count(u => u == "https://acme.example/");
            Phone.Invoke(() => details.OpenWebsiteCommand.Execute(details.Exhibitor.Website));
            Assert.Equal(opened + 1, Phone.OpenedUris.Count(u => u == "https://acme.example/"));
        }

        [Fact]
        public void FloorPlanShowsTheMappedImageAndAStandOpensItsExhibitor()
        {
            LogIn();
            var page = OpenMenu(AppResource.Home_FloorPlan);
            // The plan is served as inline HTML holding an image map, with one area per stand
            // linking to a pseudo-address, and the image embedded as base64.
            var html = ((HtmlWebViewSource)ViewModel<FloorPlanViewModel>().FloorPlan).Html;
            // Stand B2 is the rectangle from x 4 to 8 and y 0 to 4.
            Assert.Contains("<area shape='rect' coords='4,0,8,4' href='http://standnumber/B2'/>", html);
            Assert.Contains("base64,iVBORw0KGgoAAAANSUhEUgAAAAgAAAAE", html);

            // Sends the navigation the web view would raise for a tap on that area.
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, "http://standnumber/B2");
            Phone.Invoke(() => ((IWebViewController)Find<WebView>(page)).SendNavigating(navigating));
            Phone.WaitFor(() => Phone.VisiblePage is ExhibitorDetailsPage && Phone.IsIdle);

            // The page cancels the web navigation and opens, in its place, the exhibitor that owns
            // stand B2.
            Assert.True(navigating.Cancel);
            Assert.Equal("Blue Ocean Foods", ViewModel<ExhibitorDetailsViewModel>().Exhibitor.Name);
        }

        [Fact]
        public void AFloorPlanWhoseDownloadFailedIsDownloadedTheNextTime()
        {
            LogIn();
            var floorPlans = App.Container.Resolve<IFloorPlanService>();
            // The plan is not yet cached on this phone.
            var cache = Path.Combine(Phone.LocalFolder, "RenreLia");
            // Guarded because Directory.Delete throws on a missing folder; true deletes the
            // contents too.
            if (Directory.Exists(cache))
                Directory.Delete(cache, true);

            // GetAwaiter().GetResult() rethrows the HttpRequestException itself rather than an
            // AggregateException, which ThrowsAny would not accept.
            WithServerDown(() => Assert.ThrowsAny<HttpRequestException>(() => Phone.Invoke(() => floorPlans.GetImageBase64()).GetAwaiter().GetResult()));

            // With the server back, the next read downloads again instead of keeping the earlier
            // failure.
            Assert.StartsWith("iVBORw0KGgoAAAANSUhEUgAAAAgAAAAE", Phone.Invoke(() => floorPlans.GetImageBase64()).Result);
        }

        /// <summary>The list's cell for the row, as the list's renderer makes it.</summary>
        private static ViewCell Cell(int group, int row) =>
            (ViewCell)((ITemplatedItemsView<Cell>)Find<ListView>(Phone.VisiblePage)).TemplatedItems.GetGroup(group)[row];

        private static void Toolbar(Page page, string icon)
        {
            // Activates the one toolbar item whose file icon matches, as a tap would; Single
            // throws when none or several match.
            Phone.Invoke(() => ((IMenuItemController)page.ToolbarItems.Single(i => ((FileImageSource)i.IconImageSource).File == icon)).Activate());
            Phone.WaitFor(() => Phone.IsIdle);
        }

        /// <summary>
        /// Favourite ids of the logged-in registration, read straight from the server and sorted so
        /// that comparisons do not depend on the server's order.
        /// </summary>
        private List<Guid> ServerFavourites() => JsonConvert.DeserializeObject<List<Guid>>(new HttpClient()
            .GetStringAsync(ServiceUrl + "Exhibitor/GetFavouriteExhibitorsForRegistration/" + SmithId).Result).OrderBy(id => id).ToList();
    }
}
