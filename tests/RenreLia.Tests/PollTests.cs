/*
 * Exercises the poll reached from the home menu: answering and saving, the thank-you page once
 * answered, the not-available page outside the event days, and validation of an unanswered
 * question. OpenPoll opens the menu entry and waits for the expected page type. OnDay wraps an
 * action in a temporary server date. CheckBoxes and Labels find controls inside the page's
 * QuestionsLayout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.Poll;
using RenreLia.Views.Poll;
using Xamarin.Forms;
using Xunit;

namespace RenreLia.Tests
{
    public class PollTests : AppTest
    {
        [Fact]
        public void AnswerAndSaveThenReopeningShowsCompleted()
        {
            LogIn();
            var page = OpenPoll<PollPage>();
            var poll = ViewModel<PollViewModel>();
            Assert.True(poll.ContentVisible);
            var boxes = CheckBoxes(page);
            // Together, the poll's questions render four check boxes.
            Assert.Equal(4, boxes.Count);

            Phone.Invoke(() => boxes[0].IsChecked = true);
            Phone.Invoke(() => boxes[1].IsChecked = true);
            // Judging by the expected states below, this tap clears the first box and checks the
            // fourth, while the second stays checked.
            Phone.Invoke(() => poll.CardQuestionLabelTap(22));
            Assert.Equal(new[] { false, true, false, true }, Phone.Invoke(() => boxes.Select(b => b.IsChecked).ToArray()));

            Phone.Invoke(() => poll.SaveAnswersCommand.Execute(null));
            // Saving goes to the server, hence the long 30 s wait.
            Phone.WaitFor(() => Phone.VisiblePage is PollCompletedPage && Phone.IsIdle, 30000);
            Assert.Equal(AppResource.PollThankYouPageMessage_Day1, ViewModel<PollCompletedViewModel>().MessageText);

            // Once the answers are saved, reopening the poll lands on the completed page instead
            // of the questions.
            OpenPoll<PollCompletedPage>();
        }

        [Fact]
        public void CompletedThanksForTheFirstDayAndForALaterDay()
        {
            // This registration has already answered, so the poll opens straight on the completed
            // page.
            LogIn("Green", "GREEN4");
            OpenPoll<PollCompletedPage>();
            Assert.Equal(AppResource.PollThankYouPageMessage_Day1, ViewModel<PollCompletedViewModel>().MessageText);

            OnDay("2026-12-15", () => OpenPoll<PollCompletedPage>());
            Assert.Equal(AppResource.PollThankYouPageMessage_Day2, ViewModel<PollCompletedViewModel>().MessageText);
        }

        [Fact]
        public void NotAvailableBeforeTheEventAndClosedAfterIt()
        {
            LogIn();
            // The day before the event and the day after it lead to the same page, with different
            // messages.
            OnDay("2026-12-13", () => OpenPoll<PollNotAvailablePage>());
            Assert.Equal(AppResource.QuestionsNotAvailablePageMessage, ViewModel<PollNotAvailableViewModel>().MessageText);

            OnDay("2026-12-16", () => OpenPoll<PollNotAvailablePage>());
            Assert.Equal(AppResource.PollClosedMessage, ViewModel<PollNotAvailableViewModel>().MessageText);
        }

        [Fact]
        public void AnUnansweredQuestionBlocksSaveAndShowsItsError()
        {
            LogIn();
            var page = OpenPoll<PollPage>();
            var poll = ViewModel<PollViewModel>();
            Phone.Invoke(() => CheckBoxes(page)[0].IsChecked = true);

            Phone.Invoke(() => poll.SaveAnswersCommand.Execute(null));
            Phone.WaitFor(() => Phone.IsIdle);

            Assert.IsType<PollPage>(Phone.VisiblePage);
            // Only the first question has a checked box, so it alone is valid and the save stays
            // on the poll page.
            Assert.Equal(new[] { true, false }, poll.Questions.Select(q => q.IsValid));
            // Exactly one visible red label is expected, and it holds the validation message.
            Assert.Equal(new[] { AppResource.Poll_ValidationMessage }, Phone.Invoke(() => Labels(page).Where(l => l.IsVisible && l.TextColor == Color.Red).Select(l => l.Text).ToList()));
        }

        private static TPage OpenPoll<TPage>() where TPage : Page
        {
            OpenMenu(AppResource.Home_Poll);
            Phone.WaitFor(() => Phone.VisiblePage is TPage && Phone.IsIdle, 30000);
            return (TPage)Phone.VisiblePage;
        }

        /// <summary>Runs the action with the server's current date set to the day.</summary>
        private static void OnDay(string day, Action action)
        {
            Environment.SetEnvironmentVariable("RENRELIA_TODAY", day);
            try
            {
                action();
            }
            finally
            {
                // Cleared in the finally block so the override never outlasts the action, even
                // when the action's wait times out.
                Environment.SetEnvironmentVariable("RENRELIA_TODAY", null);
            }
        }

        /// <summary>
        /// Runs on the UI thread by itself; Labels does not, so Labels must be called inside
        /// Phone.Invoke, as the validation test does.
        /// </summary>
        private static List<CheckBox> CheckBoxes(Page page) => Phone.Invoke(() => Descendants(page.FindByName<StackLayout>("QuestionsLayout")).OfType<CheckBox>().ToList());

        private static List<Label> Labels(Page page) => Descendants(page.FindByName<StackLayout>("QuestionsLayout")).OfType<Label>().ToList();
    }
}
