/*
 * Drives the event planner, which lists booked seminars and meetings grouped by day, and the My
 * Journey tab, which lists scans, through the app's menu against the test service. Each test logs
 * in and opens the planner through OpenPlanner. ShowsDays then waits for the view model's grouped
 * records to settle. Commands run on the UI thread through Phone.Invoke, and each test waits for
 * the expected page and for the phone to go idle before asserting. Day builds the same full-date
 * headings the planner shows, so expectations are written as day numbers.
 */
using System;
using System.Linq;
using System.Net.Http;
using Plugin.Connectivity;
using RenreLia.Infrastructure.CustomPages;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.EventPlanner;
using RenreLia.ViewModel.Exhibitor;
using RenreLia.ViewModel.Meetup;
using RenreLia.ViewModel.MyJourney;
using RenreLia.ViewModel.Programme;
using RenreLia.Views.EventPlanner;
using RenreLia.Views.Exhibitor;
using RenreLia.Views.Meetup;
using RenreLia.Views.Program;
using Xamarin.Forms;
using Xunit;

namespace RenreLia.Tests
{
    public class PlannerTests : AppTest
    {

        [Fact]
        public void PlannerGroupsBookedSeminarsAndMeetingsByDayAndOpensThem()
        {
            var planner = OpenPlanner();

            // Smith's declined 14:00 meeting is left out.
            ShowsDays(planner, $"{Day(1)}: 09:30 Opening Keynote, 11:00 Meeting", $"{Day(2)}: 10:00 Meeting");
            var days = planner.JourneyPlannerRecordsGroupedByDay;
            // Indexing is [day][record]: days[1][0] is the second day's 10:00 meeting and
            // days[0][1] the first day's 11:00 meeting, so the accepted and pending flags are
            // checked on different meetings.
            Assert.Equal((true, true), (days[1][0].IsAcceptedMeeting, days[0][1].IsPendingMeeting));

            // The first record is the keynote, so the command opens the seminar details page;
            // popping back and waiting for EventPlannerPage puts the planner on top again before
            // the next command.
            Phone.Invoke(() => planner.OpenJourneyPlannerRecordCommand.Execute(days[0][0]));
            Phone.WaitFor(() => Phone.VisiblePage is SeminarDetails && Phone.IsIdle);
            Assert.Equal("Opening Keynote", ViewModel<SeminarDetailsViewModel>().Seminar.Name);
            Phone.Invoke(() => Phone.VisiblePage.Navigation.PopAsync());
            Phone.WaitFor(() => Phone.VisiblePage is EventPlannerPage && Phone.IsIdle);

            // The second day's first record is a meeting, so the same command opens the meeting
            // details page instead.
            Phone.Invoke(() => planner.OpenJourneyPlannerRecordCommand.Execute(days[1][0]));
            Phone.WaitFor(() => Phone.VisiblePage is MeetingDetailsPage && Phone.IsIdle);
            Assert.Equal("Supplier chat", ViewModel<MeetingDetailsViewModel>().Meeting.Description);
        }

        [Fact]
        public void AMeetingFallsOnTheDayItStartsAndADeclinedOneIsLeftOut()
        {
            LogIn();
            // After this status change the 11:00 meeting is no longer listed, as the expected
            // headings below show.
            Send(HttpMethod.Put, "Meetup/ChangeParticipantStatus", $"{{\"MeetingId\":\"f3000000-0000-0000-0000-000000000001\",\"ParticipantRegistrationId\":\"{SmithId}\",\"MeetingParticipantStatus\":3}}");
            // Each invite lasts half an hour, so the 23:45 one ends after midnight yet stays on
            // its start day, while the 00:15 one sorts ahead of the second day's 10:00 meeting.
            Invite("2026-12-14T23:45:00");
            Invite("2026-12-15T00:15:00");

            // The login already happened above, before the server changes, so the helper must not
            // log in again.
            var planner = OpenPlanner(false);

            ShowsDays(planner, $"{Day(1)}: 09:30 Opening Keynote, 23:45 Meeting", $"{Day(2)}: 00:15 Meeting, 10:00 Meeting");
        }

        [Fact]
        public void OfflinePlannerShowsTheNoWifiPage()
        {
            LogIn();
            // CrossConnectivity.Current is shared, so the finally block restores the connection
            // whatever the outcome, and later tests start online.
            CrossConnectivity.Current.IsConnected = false;
            try
            {
                OpenMenu(AppResource.Menu_Favourite);
                Phone.WaitFor(() => Phone.VisiblePage is NoWifiPage && Phone.IsIdle);
            }
            finally
            {
                CrossConnectivity.Current.IsConnected = true;
            }
        }

        [Fact]
        public void MyJourneyListsScansNewestFirstAndOpensThem()
        {
            OpenPlanner();
            // The planner page sits inside a tabbed page on the navigation path, and that page's
            // second child is the journey tab.
            var tabs = (TabbedPage)Phone.PagePath.Single(p => p is EventPlannerTabbedPage);
            Phone.Invoke(() => tabs.CurrentPage = tabs.Children[1]);
            Phone.WaitFor(() => Phone.VisiblePage is MyJourneyPage && Phone.IsIdle);
            var journey = ViewModel<MyJourneyViewModel>();

            // Single fails unless every scan falls on one day; within that day the scans are
            // listed newest first.
            var day = journey.Scans.Single();
            Assert.Equal(Day(1), day.Date);
            Assert.Equal(new[] { "16:00 Cancelled Workshop", "10:40 Acme Robotics", "09:35 Opening Keynote", "09:05 Door" }, day.Select(s => $"{s.ScanDate:HH:mm} {s.Label}"));

            // The door scan opens nothing; the workshop is no stored seminar.
            Phone.Invoke(() => journey.OpenItemCommand.Execute(day[3]));
            Phone.WaitFor(() => Phone.IsIdle);
            Assert.IsType<MyJourneyPage>(Phone.VisiblePage);

            // The workshop scan has no stored seminar, so opening it raises an alert rather than a
            // page.
            Phone.Invoke(() => journey.OpenItemCommand.Execute(day[0]));
            Phone.WaitFor(() => Phone.IsIdle);
            Assert.Equal(AppResource.MyJourney_NotFound, Phone.Alerts.Last().Title);

            Phone.Invoke(() => journey.OpenItemCommand.Execute(day[2]));
            Phone.WaitFor(() => Phone.VisiblePage is SeminarDetails && Phone.IsIdle);
            Phone.Invoke(() => Phone.VisiblePage.Navigation.PopAsync());
            Phone.WaitFor(() => Phone.VisiblePage is MyJourneyPage && Phone.IsIdle);

            // An exhibitor scan opens the exhibitor's details page.
            Phone.Invoke(() => journey.OpenItemCommand.Execute(day[1]));
            Phone.WaitFor(() => Phone.VisiblePage is ExhibitorDetailsPage && Phone.IsIdle);
            Assert.Equal("Acme Robotics", ViewModel<ExhibitorDetailsViewModel>().Exhibitor.Name);
        }

        /// <summary>
        /// Callers that change server data after logging in pass false, so the login happens once
        /// and comes before those changes.
        /// </summary>
        private EventPlannerViewModel OpenPlanner(bool logIn = true)
        {
            if (logIn)
            {
                LogIn();
            }
            OpenMenu(AppResource.Menu_Favourite);
            Phone.WaitFor(() => Phone.VisiblePage is EventPlannerPage && Phone.IsIdle);
            return ViewModel<EventPlannerViewModel>();
        }

        /// <summary>Waits for the planner to show these days ("full date: start name, ..."), then asserts them.</summary>
        private static void ShowsDays(EventPlannerViewModel planner, params string[] days)
        {
            // Builds one string per day from the heading and each record's start time and name, in
            // the same form callers pass.
            Func<string[]> shown = () => planner.JourneyPlannerRecordsGroupedByDay.Select(d => d.FullDate + ": " + string.Join(", ", d.Select(r => r.JourneyRecordStartTime + " " + r.Name))).ToArray();
            try
            {
                // The timeout is swallowed so a mismatch falls through to Assert.Equal, which
                // reports expected and actual days instead of a bare timeout; that final read runs
                // on the UI thread.
                Phone.WaitFor(() => shown().SequenceEqual(days), 5000);
            }
            catch (TimeoutException)
            {
            }
            Assert.Equal(days, Phone.Invoke(shown));
        }

        /// <summary>The heading of the event's day n (the event starts on 14 December 2026).</summary>
        private static string Day(int n) => $"{new DateTime(2026, 12, 13 + n):dddd, dd MMMM yyyy}";

        /// <summary>Green invites Smith to a half-hour meeting.</summary>
        private void Invite(string start) =>
            Send(HttpMethod.Post, "Meetup/Post", $"{{\"CreatedBy\":\"a0000000-0000-0000-0000-000000000004\",\"ParticipantRegistrationId\":\"{SmithId}\",\"StartTime\":\"{start}\",\"EndTime\":\"{DateTime.Parse(start).AddMinutes(30):s}\",\"Description\":\"Late chat\"}}");
    }
}
