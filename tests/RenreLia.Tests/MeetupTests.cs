/*
 * Tests the meeting features through the AppTest harness: the user's meetings list and its
 * filters, accepting or declining through the status popup, the attendee list and visitor
 * invitations, the meetings limit, and booking an exhibitor slot. Helpers open each screen and
 * wait until its data is loaded and the phone is idle. Results are checked in the view models and
 * on the server, where ServerMeeting reads one fixed meeting over HTTP. Send posts extra meetings
 * to the server before or during a test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using RenreLia.Model.Meetup;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.Attendees;
using RenreLia.ViewModel.Exhibitor;
using RenreLia.ViewModel.Meetup;
using RenreLia.Views.Attendees;
using RenreLia.Views.Exhibitor;
using RenreLia.Views.Meetup;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using ToExhibitor = RenreLia.ViewModel.Meetup.VisitorToExhibitor;
using ToVisitor = RenreLia.ViewModel.Meetup.VisitorToVisitor;

namespace RenreLia.Tests
{
    public class MeetupTests : AppTest
    {
        /// <summary>
        /// Passed as recipientId by ServerMeeting, so the fixed meeting is read back as the server
        /// holds it for this registration.
        /// </summary>
        private const string JonesId = "a0000000-0000-0000-0000-000000000002";

        [Fact]
        public void MyMeetingsAreListedByStartAndFiltered()
        {
            LogIn();
            var meetups = OpenMeetups();

            // One entry per meeting, showing the other party's full name, in start order.
            Assert.Equal(new[] { "Bob Jones", "Carol Brown", "Dan Green" }, Names(meetups));
            Phone.Invoke(() => meetups.SelectUnreadMeetingsCommand.Execute(null));
            // The unread filter leaves one meeting, one that waits for this user's answer.
            Assert.True(Assert.Single(meetups.Meetings).IsPendingParticipant);
            Phone.Invoke(() => meetups.SelectCanceledMeetingsCommand.Execute(null));
            // The canceled filter keeps only the meeting that is already cancelled.
            Assert.Equal(new[] { "Carol Brown" }, Names(meetups));
        }

        [Fact]
        public void PullToRefreshReloadsWithoutDuplicates()
        {
            LogIn();
            var meetups = OpenMeetups();
            // Posts, after the first load, a new meeting from a fourth registration that invites
            // the logged-in user.
            Send(HttpMethod.Post, "Meetup/Post", JsonConvert.SerializeObject(new { CreatedBy = "a0000000-0000-0000-0000-000000000004", ParticipantRegistrationId = SmithId, StartTime = "2026-12-15T12:00:00", EndTime = "2026-12-15T12:30:00" }));

            // Setting IsRefreshing on the RefreshView starts a pull; the wait ends when the view
            // model reports that the refresh is over.
            Phone.Invoke(() => Find<RefreshView>(Phone.VisiblePage).IsRefreshing = true);
            Phone.WaitFor(() => !meetups.IsRefreshing && Phone.IsIdle);

            // The new meeting appears once and the three old ones are not doubled, so the reload
            // replaces the list instead of appending to it.
            Assert.Equal(new[] { "Bob Jones", "Carol Brown", "Dan Green", "Dan Green" }, Names(meetups));
        }

        [Fact]
        public void AcceptingWithAChosenLocationAcceptsTheMeetingOnTheServer()
        {
            LogIn();
            var meetups = OpenMeetups();
            var status = OpenStatusPopup(meetups, true);

            // The accept popup offers the stored meeting points and, last, an entry for typing
            // another place.
            Assert.Equal(new[] { "Meeting point A", "Meeting point B", "Cafe", AppResource.ChangeMeetingStatus_OtherLocation }, status.Locations.Select(l => l.Name));
            // Chooses the third stored point and adds a message.
            Submit(status, () => { status.SelectedLocation = status.Locations[2]; status.Description = "Fine"; });

            // After submitting, the popup has closed back to the meetings list.
            Assert.Equal("MasterPage > NavigationPage > MeetupPage", Phone.Describe());
            var shown = meetups.Meetings.Single(m => m.ParticipantSurname == "Jones");
            Assert.Equal((EMeetingParticipantStatus.ACCEPTED, "Cafe"), (shown.Status, shown.Location));
            var owners = ServerMeeting(JonesId);
            // The server keeps the chosen place and the typed text as the participant's message.
            Assert.Equal((EMeetingParticipantStatus.ACCEPTED, "Cafe", "Fine"), (owners.Status, owners.Location, owners.ParticipantMessage));
        }

        [Fact]
        public void DecliningDeclinesTheMeetingForBoth()
        {
            LogIn();
            var meetups = OpenMeetups();
            var status = OpenStatusPopup(meetups, false);

            // Declining needs no place, so no locations are loaded.
            Assert.Null(status.Locations);
            Submit(status, () => status.Description = "Busy");

            Phone.Invoke(() => meetups.SelectCanceledMeetingsCommand.Execute(null));
            // The declined meeting now shows under the canceled filter next to the one cancelled
            // before.
            Assert.Equal(new[] { "Bob Jones", "Carol Brown" }, Names(meetups));
            var owners = ServerMeeting(JonesId);
            Assert.Equal((EMeetingParticipantStatus.DECLINED, "Busy"), (owners.Status, owners.ParticipantMessage));
        }

        [Fact]
        public void AnEmptyLocationIsRefusedAndATypedOneIsCreated()
        {
            LogIn();
            var status = OpenStatusPopup(OpenMeetups(), true);

            // Submitting with nothing chosen shows the empty-dropdown error.
            Submit(status, () => { });
            Assert.True(status.ErrorEmptyDropdownVisible);
            // The other-place entry without text shows the empty-entry error; neither attempt
            // reaches the server or closes the popup.
            Submit(status, () => status.SelectedLocation = status.Locations.Last());
            Assert.True(status.ErrorEmptyEntryVisible);
            Assert.Equal(EMeetingParticipantStatus.PENDING, ServerMeeting(JonesId).Status);
            Assert.IsType<ChangeMeetingStatusPopup>(Phone.TopPopup);

            // Typed text is accepted as a new place, and the popup closes.
            Submit(status, () => status.LocationEntry = "Lobby");
            Assert.Null(Phone.TopPopup);
            var owners = ServerMeeting(JonesId);
            Assert.Equal((EMeetingParticipantStatus.ACCEPTED, "Lobby"), (owners.Status, owners.Location));
        }

        [Fact]
        public void AttendeesAreGroupedBySurnameAndFiltered()
        {
            LogIn();
            var attendees = OpenAttendees();

            // Groups are keyed by the first letter of the surname.
            Assert.Equal(new[] { "B", "G", "J" }, attendees.Attendees.Select(g => g.FirstLetter));
            // Company and badge type filter together and leave one attendee.
            Phone.Invoke(() => { attendees.Company = "works"; attendees.SelectedBadgeType = "Visitor"; });
            Assert.Equal(new[] { "Dan Green" }, attendees.Attendees.SelectMany(g => g).Select(a => a.Name));
            Phone.Invoke(() => attendees.ClearFiltersCommand.Execute(null));
            // Clearing restores all three.
            Assert.Equal(3, attendees.Attendees.SelectMany(g => g).Count());
        }

        [Fact]
        public void AnAttendeesListWithNobodyToInviteShowsNotAvailable()
        {
            // The account whose badge type has no meeting targets.
            LogIn("Brown", "BROWN3");
            OpenMenu(AppResource.Home_Attendees);

            Phone.WaitFor(() => Phone.VisiblePage is Views.Popups.FunctionalityNotAvailablePage && Phone.IsIdle);
        }

        [Fact]
        public void InvitingAVisitorShowsItPendingForThem()
        {
            LogIn();
            TapAttendee(OpenAttendees(), "Bob Jones");
            Phone.WaitFor(() => Phone.VisiblePage is Views.Meetup.VisitorToVisitor.ArrangeMeetingPage && Phone.IsIdle);
            var arrange = ViewModel<ToVisitor.ArrangeMeetingViewModel>();
            // The arrange page offers days 1 and 2.
            Assert.Equal(new[] { 1, 2 }, arrange.Days);

            Phone.Invoke(() => arrange.InviteCommand.Execute(null));
            // Inviting without a day only sets the day-required message.
            Assert.Equal(AppResource.ArrangeMeeting_DayRequired, arrange.EmptyDay);
            Phone.Invoke(() =>
            {
                arrange.SelectedDay = 2;
                arrange.StartTime = new TimeSpan(9, 0, 0);
                arrange.EndTime = new TimeSpan(9, 30, 0);
                arrange.Description = "Coffee?";
                // All fields are set and the invite is sent in one UI-thread call; the page then
                // returns to the meetings list.
                arrange.InviteCommand.Execute(null);
            });
            Phone.WaitFor(() => Phone.VisiblePage is MeetupPage && Phone.IsIdle);

            Assert.Equal((AppResource.ArrangeMeeting_RequestSentPopupTitle, AppResource.ArrangeMeeting_RequestSentToVisitorPopupMessage), (Phone.Alerts.Last().Title, Phone.Alerts.Last().Message));
            // The new meeting is pending on the inviter's side.
            Assert.True(ViewModel<MeetupViewModel>().Meetings.Single(m => m.StartTime == new DateTime(2026, 12, 15, 9, 0, 0)).IsPendingOwner);

            OpenMenu(AppResource.Global_Logout);
            // Logging in as the invited account shows one new meeting in the menu, pending for
            // them as participant.
            TypeAndLogin("Jones", "JONES2");
            Phone.WaitFor(() => Phone.VisiblePage is HomePage && Phone.IsIdle);
            Assert.Equal(AppResource.Global_New + " (1)", Phone.Invoke(() => Master.MenuPage.MenuViewModel.MasterPageItems.Single(i => i.TargetType == typeof(MeetupPage)).Label));
            var invitation = OpenMeetups().Meetings.Single(m => m.ParticipantSurname == "Smith" && m.Description == "Coffee?");
            Assert.True(invitation.IsPendingParticipant);
        }

        [Fact]
        public void TheMeetingsLimitStopsNewInvitations()
        {
            // A meeting is posted for this account before login so that it reaches the limit,
            // which the alert reports as 2.
            Send(HttpMethod.Post, "Meetup/Post", JsonConvert.SerializeObject(new { CreatedBy = JonesId, ParticipantRegistrationId = "a0000000-0000-0000-0000-000000000004", StartTime = "2026-12-15T12:00:00", EndTime = "2026-12-15T12:30:00" }));
            LogIn("Jones", "JONES2");

            TapAttendee(OpenAttendees(), "Alice Smith");

            // At the limit, tapping an attendee alerts and stays on the attendee list.
            Assert.IsType<AttendeesPage>(Phone.VisiblePage);
            Assert.Equal(string.Format(AppResource.Attendees_LimitExceededMsg, 2), Phone.Alerts.Last().Message);
        }

        [Fact]
        public void BookingAnExhibitorSlotTakesItsPlace()
        {
            LogIn();
            var arrange = OpenExhibitorArrangeMeeting();
            // Slots per day with the count still free: two on day 1, one on day 2.
            Assert.Equal(new[] { (1, 2), (2, 1) }, arrange.TimeSlots.Select(s => (s.Day, s.NoOfAvailableSlots)));

            Phone.Invoke(() =>
            {
                // TimeSlots[1] is the day-2 slot, the last one free that day.
                arrange.SelectedTimeSlot = arrange.TimeSlots[1];
                arrange.Description = "Demo please";
                arrange.InviteCommand.Execute(null);
            });
            Phone.WaitFor(() => Phone.VisiblePage is ExhibitorDetailsPage && Phone.IsIdle);

            Assert.Equal(AppResource.ArrangeMeeting_RequestSentToExhibitorPopupMessage, Phone.Alerts.Last().Message);
            // After the booking day 2 has nothing free, so only the day-1 entry is left.
            Assert.Equal(new[] { (1, 2) }, OpenExhibitorArrangeMeeting().TimeSlots.Select(s => (s.Day, s.NoOfAvailableSlots)));
        }

        private static MeetupViewModel OpenMeetups()
        {
            OpenMenu(AppResource.Home_Meetup);
            var meetups = ViewModel<MeetupViewModel>();
            // Meetings load asynchronously; since the wait needs a non-empty list, this helper
            // suits only accounts with at least one meeting.
            Phone.WaitFor(() => meetups.Meetings.Count > 0 && Phone.IsIdle);
            return meetups;
        }

        private static List<string> Names(MeetupViewModel meetups) => meetups.Meetings.Select(m => m.ParticipantFullName).ToList();

        /// <summary>Opens Bob Jones's invitation from the list and taps accept or decline on its details.</summary>
        private static ChangeMeetingStatusViewModel OpenStatusPopup(MeetupViewModel meetups, bool accept)
        {
            // Selecting the item opens its details; Single fails unless exactly one meeting has
            // that surname.
            Phone.Invoke(() => Find<CollectionView>(Phone.VisiblePage).SelectedItem = meetups.Meetings.Single(m => m.ParticipantSurname == "Jones"));
            Phone.WaitFor(() => Phone.VisiblePage is MeetingDetailsPage && Phone.IsIdle);
            var details = ViewModel<MeetingDetailsViewModel>();
            Phone.Invoke(() => (accept ? details.AcceptCommand : details.DeclineCommand).Execute(null));
            Phone.WaitFor(() => Phone.TopPopup is ChangeMeetingStatusPopup && Phone.IsIdle);
            // Returns the popup's view model for Submit to fill.
            return (ChangeMeetingStatusViewModel)Phone.Invoke(() => Phone.TopPopup.BindingContext);
        }

        private static void Submit(ChangeMeetingStatusViewModel status, Action fill)
        {
            Phone.Invoke(() =>
            {
                fill();
                // The command gets the open popup itself; Single throws unless exactly one such
                // popup is on the stack.
                status.SubmitCommand.Execute(PopupNavigation.Instance.PopupStack.OfType<ChangeMeetingStatusPopup>().Single());
            });
            Phone.WaitFor(() => Phone.IsIdle);
        }

        private static AttendeesViewModel OpenAttendees()
        {
            OpenMenu(AppResource.Home_Attendees);
            var attendees = ViewModel<AttendeesViewModel>();
            // Waits until IsInitialized reports that the attendees are loaded.
            Phone.WaitFor(() => attendees.IsInitialized && Phone.IsIdle);
            return attendees;
        }

        private static void TapAttendee(AttendeesViewModel attendees, string name)
        {
            // A ListView tap is addressed by group and row, so both indexes are looked up in the
            // grouped attendees.
            var group = attendees.Attendees.ToList().FindIndex(g => g.Any(a => a.Name == name));
            Phone.Invoke(() => Find<ListView>(Phone.VisiblePage).NotifyRowTapped(group, attendees.Attendees[group].ToList().FindIndex(a => a.Name == name), null));
            Phone.WaitFor(() => Phone.IsIdle);
        }

        /// <summary>Taps Acme Robotics in the exhibitor list and Arrange meeting on its details.</summary>
        private static ToExhibitor.ArrangeMeetingViewModel OpenExhibitorArrangeMeeting()
        {
            // Reuses the details page when it is already showing, as on the booking test's second
            // call, so the list is not opened again.
            var details = Phone.VisiblePage is ExhibitorDetailsPage ? ViewModel<ExhibitorDetailsViewModel>() : OpenExhibitorDetails("Acme Robotics");
            Assert.True(details.EnableVisitorToExhibitorMeetings);
            Phone.Invoke(() => details.NavigateToArrangeMeetingCommand.Execute(null));
            // The ?. lets the wait poll before the arrange page's view model exists, and the wait
            // ends once its slots are loaded.
            Phone.WaitFor(() => ViewModel<ToExhibitor.ArrangeMeetingViewModel>()?.TimeSlots != null && Phone.IsIdle);
            return ViewModel<ToExhibitor.ArrangeMeetingViewModel>();
        }

        /// <summary>
        /// Reads every meeting for the recipient from the server and picks the fixed meeting by id;
        /// Single throws if it is absent.
        /// </summary>
        private MeetingDTO ServerMeeting(string recipientId) =>
            JsonConvert.DeserializeObject<List<MeetingDTO>>(new HttpClient().GetStringAsync(ServiceUrl + "Meetup/GetAll?recipientId=" + recipientId).Result)
                .Single(m => m.MeetingId == new Guid("f3000000-0000-0000-0000-000000000001"));
    }
}
