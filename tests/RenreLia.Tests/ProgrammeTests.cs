/*
 * Tests the programme, which pages through seminars day by day in a carousel. It covers filtering
 * by search, track, theatre and data group; seminar details, speakers, booking, rating and Q&A;
 * the speakers list; and syncing changed data. OpenProgramme logs in and waits for the programme
 * view model's AfterInit, and OpenSeminar builds on it to land on one seminar's details page.
 * ShowsDays waits for, then asserts, each day's seminar names. Some tests change local database
 * rows or container registrations before opening a page so that the page reads the change when it
 * loads, and server state is checked over HTTP, for example through ServerBooking.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CarouselView.FormsPlugin.Abstractions;
using Plugin.Connectivity;
using RenreLia.Infrastructure.CustomRenderers;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Interfaces;
using RenreLia.Model.Configuration;
using RenreLia.Model.Menu;
using RenreLia.Model.QA;
using RenreLia.Model.Seminar;
using RenreLia.Model.VenueDataGroup;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.Programme;
using RenreLia.ViewModel.QA;
using RenreLia.ViewModel.Rating;
using RenreLia.ViewModel.Speaker;
using RenreLia.Views.Program;
using RenreLia.Views.QA;
using RenreLia.Views.Speaker;
using Unity;
using Xamarin.Forms;
using Xunit;

namespace RenreLia.Tests
{
    public class ProgrammeTests : AppTest
    {
        [Fact]
        public void ProgrammeShowsEachDaysSeminarsByStartTimeAndPagesThroughTheDays()
        {
            var page = OpenProgramme();
            var programme = ViewModel<ProgramViewModel>();

            // Each string holds one day's seminar names in start-time order, so two strings mean
            // two days.
            ShowsDays(programme, "Opening Keynote, Robots in Practice", "Future of Food, Closing Panel");
            Assert.Equal($"{AppResource.Seminar_Day} 1: {new DateTime(2026, 12, 14):dddd, dd MMMM yyyy}", programme.DaySeminars[0].DayWithDate);
            // The first day shows only the next arrow, since there is no earlier day to go back
            // to.
            Assert.Equal((true, false), (programme.DaySeminars[0].IsNextVisible, programme.DaySeminars[0].IsPreviousVisible));
            Assert.Equal("09:30 - 10:15, Main Hall", programme.DaySeminars[0].Seminars[0].SeminarTimeAndTheatreName);
            Assert.NotNull(programme.SponsorBannerViewModel);

            // Clicking ">" on the visible SeminarView moves the carousel to position 1, and the
            // view then binds the second day.
            Phone.Invoke(() => Find<Button>(Find<SeminarView>(page), b => b.Text == ">").SendClicked());
            Assert.Equal(1, Phone.Invoke(() => Find<CarouselViewControl>(page).Position));
            Assert.Equal(programme.DaySeminars[1], Phone.Invoke(() => Find<SeminarView>(page).BindingContext));

            // The proceedings button is shown, and it opens its link through the phone.
            Assert.True(programme.OpenProceedingsVisible);
            Phone.Invoke(() => programme.OpenProceedingsCommand.Execute(null));
            Assert.Contains("https://expo.example/proceedings", Phone.OpenedUris);
        }

        [Fact]
        public void DayArrowsFollowTheDaysAFilterLeaves()
        {
            LogIn();
            var workshop = ConnectionManager.Connection.FindAsync<SeminarDTO>(Guid.Parse("c0000000-0000-0000-0000-000000000005")).Result;
            // The workshop is hidden in the local database; making it visible before the programme
            // opens adds it as a third day.
            workshop.IsVisible = true;
            ConnectionManager.Connection.UpdateAsync(workshop).Wait();
            var page = OpenMenu(AppResource.Home_Program);
            var programme = ViewModel<ProgramViewModel>();
            ShowsDays(programme, "Opening Keynote, Robots in Practice", "Future of Food, Closing Panel", "Kitchen Robots Workshop");
            // Two clicks move the carousel to the third day, at position 2.
            Arrow(page, ">");
            Arrow(page, ">");

            // Filtering by the second track removes the first day, so the workshop day moves to
            // index 1 and the carousel stays on it at position 1.
            Phone.Invoke(() => programme.SeminarTracks = new List<SeminarTrackDTO> { new SeminarTrackDTO { Id = Guid.Parse("f1000000-0000-0000-0000-000000000002") } });
            ShowsDays(programme, "Future of Food, Closing Panel", "Kitchen Robots Workshop");
            Assert.StartsWith($"{AppResource.Seminar_Day} 2:", programme.DaySeminars[0].DayWithDate);
            // With two days left, the first shows only next and the last only previous.
            Assert.Equal(new[] { (true, false), (false, true) }, programme.DaySeminars.Select(d => (d.IsNextVisible, d.IsPreviousVisible)));
            Assert.Equal(1, Phone.Invoke(() => Find<CarouselViewControl>(page).Position));
            // Going back shows the new first day; going forward again returns to the workshop day
            // before searching.
            Arrow(page, "<");
            Assert.Equal(programme.DaySeminars[0], Phone.Invoke(() => Find<SeminarView>(page).BindingContext));
            Arrow(page, ">");

            // Search combines with the track filter and ignores case, leaving one day with both
            // arrows hidden.
            Phone.Invoke(() => programme.SearchText = "panel");
            ShowsDays(programme, "Closing Panel");
            Assert.Equal((false, false), (programme.DaySeminars[0].IsNextVisible, programme.DaySeminars[0].IsPreviousVisible));
            Assert.Equal(programme.DaySeminars[0], Phone.Invoke(() => Find<SeminarView>(page).BindingContext));
        }

        [Fact]
        public void SearchFiltersByName()
        {
            var page = OpenProgramme();
            var programme = ViewModel<ProgramViewModel>();

            // The last toolbar item shows the search box, and SearchVisible confirms it before the
            // text is set.
            Phone.Invoke(() => page.ToolbarItems.Last().Command.Execute(null));
            Phone.WaitFor(() => programme.SearchVisible && Phone.IsIdle);
            // Upper-case text still matches the seminar name.
            Phone.Invoke(() => programme.SearchText = "ROBOT");
            ShowsDays(programme, "Robots in Practice");
        }

        [Fact]
        public void TrackPickerOpensAtOnceWhenSetAndATheatreReplacesTheTrack()
        {
            LogIn();
            // This locally stored setting makes the programme menu open the track picker first.
            ConnectionManager.Connection.InsertOrReplaceAsync(new SettingValueDTO { SettingTypeId = (int)ESettingType.EnableFilterByTrackOnOpenProgrammePage, Value = "true" }).Wait();
            Assert.IsType<SearchByTrackPage>(OpenMenu(AppResource.Home_Program));
            // The picker lists Select All before the tracks, so row 2 is the second track.
            Assert.Equal(new[] { AppResource.Global_SelectAll, "Artificial Intelligence", "Food Science" },
                ViewModel<SearchByTrackViewModel>().SeminarTracks.Select(t => t.Name));
            TapRow(2);
            Phone.WaitFor(() => Phone.VisiblePage is SeminarPage && Phone.IsIdle);
            var page = Phone.VisiblePage;
            var programme = ViewModel<ProgramViewModel>();
            ShowsDays(programme, "Future of Food, Closing Panel");

            // Once a track is picked, the programme page has three toolbar items, and the second
            // opens the theatre picker.
            Assert.Equal(3, Phone.Invoke(() => page.ToolbarItems.Count));
            Phone.Invoke(() => page.ToolbarItems[1].Command.Execute(null));
            Phone.WaitFor(() => Phone.VisiblePage is SearchByTheatrePage && Phone.IsIdle);
            TapRow(2);
            Phone.WaitFor(() => Phone.VisiblePage is SeminarPage && Phone.IsIdle);
            // Picking a theatre clears the track selection, so only the theatre filters the days.
            Assert.Equal(("Room 2", null), (programme.SeminarTheatre.Name, programme.SeminarTracks));
            ShowsDays(programme, "Robots in Practice");
        }

        [Fact]
        public void DetailsShowTheSpeakersAndOneOpensTheSpeakersPage()
        {
            var details = OpenSeminar("Robots in Practice");

            // Sorted here because the order of the speakers is not asserted.
            Assert.Equal(new[] { "Dr Maria Lopez", "Tom Becker" }, details.Speakers.Select(s => s.Name).OrderBy(n => n));
            Assert.Equal(0, details.Rating);
            Assert.True(details.IsEnabledSessionRating);

            // The row is found by its index in Speakers, so the list's rows must follow that
            // order.
            TapRow(details.Speakers.FindIndex(s => s.Surname == "Becker"));
            Phone.WaitFor(() => Phone.VisiblePage is SpeakerDetailsPage && Phone.IsIdle);
            var speaker = ViewModel<SpeakerDetailsViewModel>();
            // The speaker page lists each of the speaker's seminars, across days.
            Assert.Equal(new[] { "Robots in Practice", "Future of Food", "Closing Panel" }, speaker.Seminars.Select(s => s.Name));
        }

        [Fact]
        public void BookThenCancelFollowsTheServersState()
        {
            var details = OpenSeminar("Closing Panel");
            Assert.True(details.IsSeminarBookingAllowed);

            Phone.Invoke(() => details.AddSeminarCommand.Execute(null));
            // IsSeminarBookingAddedNow is set once the add succeeds, and the server is then
            // checked directly.
            Phone.WaitFor(() => details.IsSeminarBookingAddedNow && Phone.IsIdle);
            Assert.True(ServerBooking("c0000000-0000-0000-0000-000000000004").SeminarBookingExistForRegistration);
            // That flag is temporary: within 5 s it clears and the existing-booking flag takes
            // over.
            Phone.WaitFor(() => details.IsSeminarBookingExistsForRegistration && !details.IsSeminarBookingAddedNow, 5000);

            Phone.Invoke(() => details.RemoveSeminarCommand.Execute(null));
            // After removal, booking is allowed again and the server no longer holds the booking.
            Phone.WaitFor(() => details.IsSeminarBookingAllowed && Phone.IsIdle);
            Assert.False(ServerBooking("c0000000-0000-0000-0000-000000000004").SeminarBookingExistForRegistration);

            // This booking command only opens the seminar's booking link on the phone.
            Phone.Invoke(() => details.AddSeminarBySeminarBookingUrlCommand.Execute(null));
            Assert.Contains("https://expo.example/book/panel", Phone.OpenedUris);
        }

        [Fact]
        public void AFullyBookedSeminarCannotBeBooked()
        {
            var details = OpenSeminar("Robots in Practice");

            // This seminar is full and the registration has no booking, so booking is not allowed.
            Assert.True(details.IsSeminarFullyBookedAndSeminarRegistrationNotExists);
            Assert.False(details.IsSeminarBookingAllowed);
        }

        [Fact]
        public void RatingIsPostedAndKeptInTheSeminarsProfile()
        {
            var details = OpenSeminar("Opening Keynote");

            // The review opens as a popup rather than a page, so it is read from Phone.TopPopup.
            Phone.Invoke(() => details.OpenReviewCommand.Execute(null));
            Phone.WaitFor(() => Phone.TopPopup is RatePage && Phone.IsIdle);
            var popup = Phone.TopPopup;
            var rate = (RatePageViewModel)Phone.Invoke(() => popup.BindingContext);
            Phone.Invoke(() =>
            {
                rate.Rating = 4;
                rate.Description = "Great start";
                // SubmitCommand receives the popup it closes, and the wait below relies on
                // TopPopup becoming null.
                rate.SubmitCommand.Execute(popup);
            });
            Phone.WaitFor(() => Phone.TopPopup == null && Phone.IsIdle);

            // The seminar service is resolved from the app's container and called on the UI
            // thread; its task's result carries the locally kept profile.
            var seminarService = App.Container.Resolve<ISeminarService>();
            var stored = Phone.Invoke(() => seminarService.GetSeminar(Guid.Parse("c0000000-0000-0000-0000-000000000001"))).Result;
            Assert.Equal(4, stored.Profile.Rating);

            // Offline, opening the review only shows an alert, and the finally block restores
            // connectivity for later tests.
            CrossConnectivity.Current.IsConnected = false;
            try
            {
                Phone.Invoke(() => details.OpenReviewCommand.Execute(null));
                Phone.WaitFor(() => Phone.IsIdle);
                Assert.Equal(AppResource.Rate_CannotRateOffline, Phone.Alerts.Last().Message);
            }
            finally
            {
                CrossConnectivity.Current.IsConnected = true;
            }
        }

        [Fact]
        public void QuestionsAreAskedLikedAndRefreshedOnATimerWithOneRequestATick()
        {
            OpenSeminar("Opening Keynote");
            // The wrapper resolves the existing Q&A service when it is constructed, so it must be
            // created before its own registration replaces that service; the page, opened
            // afterwards, then resolves the wrapper.
            var counting = new CountingQAService();
            App.Container.RegisterInstance<IQAService>(counting);
            // On the seminar details page, the tap gesture on the "QA" label opens the Q&A page.
            Phone.Invoke(() => Find<Label>(Phone.VisiblePage, l => l.Text == "QA").GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(null));
            Phone.WaitFor(() => Phone.VisiblePage is QAPage && Phone.IsIdle);
            var qa = ViewModel<QAViewModel>();
            Assert.Equal(new[] { "Will the slides be shared?", "Which robot sells best?" }, qa.Questions.Select(q => q.Message));

            Phone.Invoke(() => Find<CustomEditor>(Phone.VisiblePage).Text = "Any discounts?");
            // The send button is the page's first Button; the posted question appears once the
            // list reloads.
            Phone.Invoke(() => Find<Button>(Phone.VisiblePage).SendClicked());
            Phone.WaitFor(() => qa.Questions.Count == 3 && Phone.IsIdle);
            // Liking the second question moves it to the top, ahead of the unliked ones.
            TapRow(1);
            Assert.Equal(new[] { "Which robot sells best?", "Will the slides be shared?", "Any discounts?" }, qa.Questions.Select(q => q.Message));
            Assert.Equal((1, true), (qa.Questions[0].Reactions, qa.Questions[0].Reacted));

            var jonesLikes = "{\"DiscussionMessageId\":2,\"RegistrationId\":\"a0000000-0000-0000-0000-000000000002\"}";
            // Another registration's like is posted straight to the service, bypassing the app, so
            // only the refresh timer can bring it in.
            new HttpClient().PostAsync(ServiceUrl + "QA/SaveOrRemoveReaction", new StringContent(jonesLikes, Encoding.UTF8, "application/json")).Wait();
            Phone.WaitFor(() => qa.Questions[0].Reactions == 2, 10000);
            Phone.WaitFor(() => Phone.IsIdle);
            // Exactly two question lists were fetched up to here, matching one request per tick
            // with no extra fetches.
            Assert.Equal(2, counting.Loads);
            Assert.Equal(3, qa.Questions.Count);

            // Tapping the liked question again removes this registration's like, leaving only the
            // other one.
            TapRow(0);
            Assert.Equal((1, false), (qa.Questions[0].Reactions, qa.Questions[0].Reacted));

            // Back on the page after another page was shown over it, the timer refreshes again.
            Phone.Invoke(() => Phone.VisiblePage.Navigation.PushAsync(new ContentPage()));
            Phone.WaitFor(() => Phone.IsIdle);
            Phone.Invoke(() => Phone.VisiblePage.Navigation.PopAsync());
            Phone.WaitFor(() => Phone.VisiblePage is QAPage && Phone.IsIdle);
            // The question goes to the service directly, not through the page, so only a resumed
            // timer can show it.
            Send(HttpMethod.Post, "QA/SendQuestion", "{\"Message\":\"Is there a recording?\",\"SeminarId\":\"c0000000-0000-0000-0000-000000000001\"}");
            Phone.WaitFor(() => qa.Questions.Count == 4, 10000);

            // Offline, a question or a like that cannot be posted changes nothing, nor does a tick.
            CrossConnectivity.Current.IsConnected = false;
            try
            {
                // Recording the load count before going offline lets the wait below detect the
                // next tick.
                var loads = counting.Loads;
                Phone.Invoke(() => Find<CustomEditor>(Phone.VisiblePage).Text = "Anyone offline?");
                Phone.Invoke(() => Find<Button>(Phone.VisiblePage).SendClicked());
                TapRow(0);
                // Waiting for a tick proves the list was reloaded, and the asserts show that
                // neither the offline question nor the offline unlike took effect.
                Phone.WaitFor(() => counting.Loads > loads && Phone.IsIdle, 10000);
                Assert.Equal(4, qa.Questions.Count);
                Assert.Equal((1, false), (qa.Questions[0].Reactions, qa.Questions[0].Reacted));
            }
            finally
            {
                CrossConnectivity.Current.IsConnected = true;
            }
            // Leaves the Q&A page at the end of the test.
            Phone.Invoke(() => Phone.VisiblePage.Navigation.PopAsync());
        }

        [Fact]
        public void ChangesSinceTheVenuesLastSyncAreFetchedWhateverThePhonesCulture()
        {
            LogIn();
            Outdate<SeminarDTO>(seminar => seminar.Name == "Closing Panel");
            Outdate<SeminarTheatreDTO>(theatre => theatre.Name == "Room 2");
            Outdate<MenuItemDTO>(item => item.MenuPosition == 1);
            // A theatre kept from a login to another venue, changed later than this venue's.
            ConnectionManager.Connection.InsertAsync(new SeminarTheatreDTO { Id = Guid.NewGuid(), Name = "Elsewhere", VenueId = 8, LastModifiedDate = new DateTime(2026, 12, 10) }).Wait();
            var culture = Phone.Invoke(() => CultureInfo.CurrentCulture);
            // th-TH uses the Thai Buddhist calendar by default, so any date written with the
            // current culture carries a different year number; the sync must still fetch the right
            // changes.
            Phone.Invoke(() => CultureInfo.CurrentCulture = new CultureInfo("th-TH"));
            try
            {
                // Both page openings run while the Thai culture is current.
                OpenMenu(AppResource.Home_Program);
                OpenMenu(AppResource.Menu_HomePage);
            }
            finally
            {
                // Restored in the finally block, on the UI thread where it was changed.
                Phone.Invoke(() => CultureInfo.CurrentCulture = culture);
            }

            // After the sync, the seminar, the theatre and the menu items are all present in the
            // local database again.
            Assert.NotNull(ConnectionManager.Connection.FindAsync<SeminarDTO>(Guid.Parse("c0000000-0000-0000-0000-000000000004")).Result);
            Assert.Contains("Room 2", ConnectionManager.Connection.Table<SeminarTheatreDTO>().ToListAsync().Result.Select(t => t.Name));
            Assert.Equal(18, ConnectionManager.Connection.Table<MenuItemDTO>().CountAsync().Result);
        }

        [Fact]
        public void SpeakersAreGroupedBySurnameAndSearchable()
        {
            LogIn();
            OpenMenu(AppResource.Home_Speakers);
            var speakers = ViewModel<SpeakerViewModel>();
            // Two speakers produce two groups, ordered by surname initial.
            Phone.WaitFor(() => speakers.Speakers.Count == 2);
            Assert.Equal(new[] { "B", "L" }, speakers.Speakers.Select(g => g.FirstLetter));

            // "mar" matches one speaker regardless of case.
            Phone.Invoke(() => speakers.SearchText = "mar");
            Phone.WaitFor(() => speakers.Speakers.Count == 1 && Phone.IsIdle);
            Assert.Equal("Lopez", speakers.Speakers[0].Single().Surname);
            var list = Phone.Invoke(() => Find<ListView>(Phone.VisiblePage));
            // A pull-to-refresh keeps the search filter applied.
            Phone.Invoke(() => list.BeginRefresh());
            Phone.WaitFor(() => !list.IsRefreshing && Phone.IsIdle);
            Assert.Single(speakers.Speakers);

            // The list is grouped, so the tap uses the overload that takes a group index and an
            // index within the group.
            Phone.Invoke(() => Find<ListView>(Phone.VisiblePage).NotifyRowTapped(0, 0, null));
            Phone.WaitFor(() => Phone.VisiblePage is SpeakerDetailsPage && Phone.IsIdle);
            var speaker = ViewModel<SpeakerDetailsViewModel>();
            Assert.Equal(new[] { "Opening Keynote", "Robots in Practice", "Closing Panel" }, speaker.Seminars.Select(s => s.Name));
            // Row 1 of the speaker's seminars opens that seminar's details.
            TapRow(1);
            Phone.WaitFor(() => Phone.VisiblePage is SeminarDetails && Phone.IsIdle);
            Assert.Equal("Robots in Practice", ViewModel<SeminarDetailsViewModel>().Seminar.Name);
        }

        [Fact]
        public void ADataGroupShowsOnlyItsSeminars()
        {
            LogIn();
            // Setting the current venue data group before opening the programme restricts the
            // programme to that group's seminars.
            Phone.Invoke(() => App.Container.Resolve<ISessionManager>().SetCurrentVenueDataGroup(new VenueDataGroupDTO { Id = 2, Name = "Food Fair" }));
            OpenMenu(AppResource.Home_Program);
            var programme = ViewModel<ProgramViewModel>();

            ShowsDays(programme, "Opening Keynote", "Future of Food, Closing Panel");
        }

        [Fact]
        public void TracksToBookFirstAreOfferedAsAFilteredProgramme()
        {
            var details = OpenSeminar("Future of Food", "Brown", "BROWN3");

            // The reply is queued before the command, so the confirmation the command raises is
            // answered yes.
            Phone.QueueReply(true);
            Phone.Invoke(() => details.AddSeminarCommand.Execute(null));
            Phone.WaitFor(() => Phone.VisiblePage is SeminarPage && Phone.IsIdle);

            // The alert names the track to book first, and accepting it opens the programme
            // filtered to that track's seminars.
            Assert.Contains("Artificial Intelligence", Phone.Alerts.Last().Message);
            ShowsDays(ViewModel<ProgramViewModel>(), "Opening Keynote, Robots in Practice");
            Assert.False(ServerBooking("c0000000-0000-0000-0000-000000000003").SeminarBookingExistForRegistration);
        }

        private Page OpenProgramme(string surname = "Smith", string code = "SMITH1")
        {
            LogIn(surname, code);
            var page = OpenMenu(AppResource.Home_Program);
            // Waiting for AfterInit means tests see the loaded days rather than the initial state.
            Phone.WaitFor(() => ViewModel<ProgramViewModel>().AfterInit && Phone.IsIdle);
            return page;
        }

        /// <summary>Opens the programme and taps the seminar in its day.</summary>
        private SeminarDetailsViewModel OpenSeminar(string name, string surname = "Smith", string code = "SMITH1")
        {
            var page = OpenProgramme(surname, code);
            var programme = ViewModel<ProgramViewModel>();
            var day = programme.DaySeminars.First(d => d.Seminars.Any(s => s.Name == name));
            // The carousel is moved to the seminar's day first; selecting the item in the
            // CollectionView then opens the details page.
            Phone.Invoke(() => Find<CarouselViewControl>(page).Position = programme.DaySeminars.IndexOf(day));
            Phone.Invoke(() => Find<CollectionView>(page).SelectedItem = day.Seminars.Single(s => s.Name == name));
            Phone.WaitFor(() => Phone.VisiblePage is SeminarDetails && Phone.IsIdle);
            return ViewModel<SeminarDetailsViewModel>();
        }

        /// <summary>Waits for the programme to show these days (seminar names joined by ", "), then asserts them.</summary>
        private static void ShowsDays(ProgramViewModel programme, params string[] days)
        {
            // Builds one string per day, with the seminar names joined by ", ", the same form
            // callers pass.
            Func<List<string>> shown = () => programme.DaySeminars.Select(d => string.Join(", ", d.Seminars.Select(s => s.Name))).ToList();
            try
            {
                // The timeout is swallowed so a mismatch reaches Assert.Equal, which shows the
                // expected and actual days.
                Phone.WaitFor(() => shown().SequenceEqual(days), 5000);
            }
            catch (TimeoutException)
            {
            }
            Assert.Equal(days, Phone.Invoke(shown));
        }

        /// <summary>A click on the day's "&lt;" or "&gt;" button, which must be shown.</summary>
        private static void Arrow(Page page, string text) =>
            Phone.Invoke(() => Find<Button>(Find<SeminarView>(page), b => b.Text == text && b.IsVisible).SendClicked());

        /// <summary>A tap on the row of the list on the page shown.</summary>
        private static void TapRow(int index)
        {
            // Passing no cell, this raises the list's tap handling for that row; the idle wait
            // lets any navigation start before the caller checks.
            Phone.Invoke(() => Find<ListView>(Phone.VisiblePage).NotifyRowTapped(index, null));
            Phone.WaitFor(() => Phone.IsIdle);
        }

        private RegistrationSeminarBookingStatusResponse ServerBooking(string seminarId)
        {
            // Queries the service directly for the SmithId registration, so the app's own state
            // plays no part in the answer.
            var json = new HttpClient().GetStringAsync($"{ServiceUrl}Seminar/CheckIfSeminarBookingExistForEventRegistrationAndIfSeminarIsFullyBooked?seminarId={seminarId}&eventRegistrationId={SmithId}").Result;
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RegistrationSeminarBookingStatusResponse>(json);
        }

        /// <summary>The app's Q&amp;A service, counting the question lists it fetches.</summary>
        private class CountingQAService : IQAService
        {
            /// <summary>
            /// Resolved at construction, before this instance is registered in its place.
            /// </summary>
            private readonly IQAService _service = App.Container.Resolve<IQAService>();

            /// <summary>
            /// Incremented with Interlocked, so concurrent fetches are each counted.
            /// </summary>
            public int Loads;

            /// <summary>
            /// Only question-list fetches are counted; sending and reacting pass straight through.
            /// </summary>
            public Task<List<Question>> GetDiscussionForSeminarId(Guid seminarId)
            {
                Interlocked.Increment(ref Loads);
                return _service.GetDiscussionForSeminarId(seminarId);
            }

            public Task<int?> SendQuestion(Guid seminarId, string message) => _service.SendQuestion(seminarId, message);

            public Task<int?> SaveOrRemoveReaction(int questionId) => _service.SaveOrRemoveReaction(questionId);
        }
    }
}
