/*
 * Drives the poll screen. On init it checks connectivity and the status of the form from the form
 * service. It then either replaces itself with a no-wifi, completed or not-available page, or it
 * loads the questions and builds their controls in code. Those controls go into the StackLayout
 * the view hands over through SetQuestionsContainer, so that call must come before InitViewModel
 * reaches BuildQuestions. Checkbox changes and label taps update the answer DTOs, keep a single
 * positive answer per question and revalidate. Saving validates, sends every question to the form
 * service and moves to the completed page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Infrastructure.Converters;
using RenreLia.Interfaces;
using RenreLia.Model.Form;
using RenreLia.Model.Registrations;
using RenreLia.Resources;
using RenreLia.Views.Poll;
using Xamarin.Forms;
using Plugin.Connectivity;
using RenreLia.Infrastructure.CustomPages;

namespace RenreLia.ViewModel.Poll
{
    public class PollViewModel : BaseViewModel
    {
        private readonly IFormService _formService;
        private readonly INavigationManager _navigationManager;

        public ICommand SaveAnswersCommand { get; }

        /// <summary>
        /// Gates validation: until the first save attempt every question counts as valid, so no
        /// error labels show.
        /// </summary>
        public bool IsSubmitted { get; set; }
        /// <summary>
        /// The setter raises no change notification, so InitViewModel calls OnPropertyChanged
        /// itself after setting it.
        /// </summary>
        public bool ContentVisible { get; set; }
        public ObservableCollection<CardQuestionDTO> Questions { get; set; }
        public string TopMessageText { get; } = AppResource.PollTopMessage;
        /// <summary>
        /// BuildQuestions adds children here without a null check, so it must be set first.
        /// </summary>
        private StackLayout QuestionsContainer { get; set; }

        public PollViewModel(IConfigurationService configurationService, ISessionManager sessionManager, IFormService formService,
            INavigationManager navigationManager)
            : base(configurationService, sessionManager, true, true)
        {
            _formService = formService;
            _navigationManager = navigationManager;

            SaveAnswersCommand = new Command(SaveAnswersCommandAction);
            Questions = new ObservableCollection<CardQuestionDTO>();
            IsSubmitted = false;
            ContentVisible = false;
        }

        public void SetQuestionsContainer(StackLayout questionsContainer)
        {
            QuestionsContainer = questionsContainer;
        }

        protected override async Task InitViewModel()
        {
            // Offline, the form service is never called: NoWifiPage is pushed and the poll page is
            // dropped from the stack, so going back skips it.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
                return;
            }
            var formData = await _formService.GetRenreLiaFormData();

            // Answered, NotFound and EventEnded each replace this page. Any other status shows the
            // questions.
            if (formData.Status == ERenreLiaFormStatus.Answered)
            {
                await _navigationManager.Navigation.PushAsync(new PollCompletedPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
            }
            else if (formData.Status == ERenreLiaFormStatus.NotFound ||
                      formData.Status == ERenreLiaFormStatus.EventEnded)
            {
                await _navigationManager.Navigation.PushAsync(new PollNotAvailablePage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
            }
            else
            {
                ContentVisible = true;
                OnPropertyChanged(nameof(ContentVisible));

                foreach (var question in formData.Questions)
                    Questions.Add(question);

                // Runs while IsSubmitted is still false, so ValidateQuestions marks every question
                // valid and every error label starts hidden.
                BuildQuestions();
                ValidateQuestions();
            }
        }

        private void BuildQuestions()
        {
            // Numbers start at 1, so the third question reads "3. " followed by its text.
            var questionIndex = 1;
            foreach (var question in Questions)
            {
                var questionContainer = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness { Bottom = 15 }
                };

                var questionTextContainer = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(15, 0)
                };

                var questionLabel = new Label
                {
                    Text = $"{questionIndex}. {question.Text}",
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = Color.Black
                };

                questionTextContainer.Children.Add(questionLabel);
                questionContainer.Children.Add(questionTextContainer);

                foreach (var answer in question.Answers)
                {
                    var questionAnswerOptionContainer = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Padding = new Thickness(15, 0, 15, 0),
                        Margin = new Thickness(0, -5, 0, -5)
                    };

                    // iOS gets a larger negative vertical margin than the -5 set above.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        questionAnswerOptionContainer.Margin = new Thickness(0, -10, 0, -10);
                    }

                    var questionAnswerOptionCheckbox = new CheckBox
                    {
                        IsChecked = answer.IsPositiveAnswer,
                        Margin = new Thickness(-5, 0, 0, 0),
                        BindingContext = answer
                    };

                    // Binds IsChecked to the answer DTO, so changes made to IsPositiveAnswer by
                    // the handlers below can reach this checkbox.
                    questionAnswerOptionCheckbox.SetBinding(CheckBox.IsCheckedProperty, nameof(answer.IsPositiveAnswer));
                    // A value pushed in through the binding also raises CheckedChanged. When a
                    // sibling is cleared, this handler runs again with false, which sets that
                    // answer false and clears nothing else.
                    questionAnswerOptionCheckbox.CheckedChanged += (s, e) => CardQuestionCheckboxChanged(answer.Id, e.Value); 

                    var questionAnswerOptionText = new Label
                    {
                        Text = answer.Text,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalTextAlignment = TextAlignment.Center,
                        TextColor = Color.Black
                    };

                    // Tapping the text toggles the answer rather than only selecting it.
                    questionAnswerOptionText.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = new Command(() => CardQuestionLabelTap(answer.Id))
                    });

                    questionAnswerOptionContainer.Children.Add(questionAnswerOptionCheckbox);
                    questionAnswerOptionContainer.Children.Add(questionAnswerOptionText);

                    questionContainer.Children.Add(questionAnswerOptionContainer);
                }

                var errorLabel = new Label
                {
                    Text = AppResource.Poll_ValidationMessage,
                    TextColor = Color.Red,
                    FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                    Margin = new Thickness(15, 0, 15, 0)
                };

                errorLabel.BindingContext = question;
                // InvertBoolConverter makes the label visible only while the question's IsValid is
                // false.
                errorLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(question.IsValid), converter: new InvertBoolConverter());

                questionContainer.Children.Add(errorLabel);

                QuestionsContainer.Children.Add(questionContainer);

                questionIndex++;
            }
        }

        /// <summary>
        /// Setting IsSubmitted before validating means unanswered questions now show their error
        /// and the save stops there.
        /// </summary>
        public async void SaveAnswersCommandAction()
        {
            IsSubmitted = true;
            if (!ValidateQuestions())
                return;

            // The indicator is disposed only after the save and the navigation have finished.
            using (var loadingIndicator = new CustomActivityIndicator(AppResource.Global_Loading))
            {
                await loadingIndicator.Show();
                await _formService.SaveAnswers(Questions.ToList());
                await _navigationManager.Navigation.PushAsync(new PollCompletedPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
            }
        }

        /// <summary>
        /// Example: a question has answers 4, 5 and 6, and 5 is checked. Checking 6 sets 6 true,
        /// then ClearSelectionsOtherThanCurrent sets 5 false, giving single-choice behaviour.
        /// </summary>
        public void CardQuestionCheckboxChanged(int answerId, bool isChecked)
        {
            foreach (var question in Questions)
            {
                if (question.Answers.Any(a => a.Id == answerId))
                {
                    foreach (var answer in question.Answers)
                    {
                        if (answer.Id == answerId)
                        {
                            answer.IsPositiveAnswer = isChecked;
                        }
                    }
                }
            }

            ClearSelectionsOtherThanCurrent(answerId);
            ValidateQuestions();
        }

        /// <summary>
        /// The label path toggles the answer, while the checkbox path sets it to the reported
        /// value. Both then clear the siblings and revalidate.
        /// </summary>
        public void CardQuestionLabelTap(int answerId)
        {
            SelectCurrentAnswer(answerId);
            ClearSelectionsOtherThanCurrent(answerId);
            ValidateQuestions();
        }

        private void SelectCurrentAnswer(int answerId)
        {
            foreach (var question in Questions)
            {
                if (question.Answers.Any(a => a.Id == answerId))
                {
                    foreach (var answer in question.Answers)
                    {
                        if (answer.Id == answerId)
                        {
                            // Through the binding this toggle can raise the checkbox's
                            // CheckedChanged, which runs CardQuestionCheckboxChanged with the new
                            // value.
                            answer.IsPositiveAnswer = !answer.IsPositiveAnswer;
                        }
                    }
                }
            }
        }

        private void ClearSelectionsOtherThanCurrent(int answerId)
        {
            foreach (var question in Questions)
            {
                if (question.Answers.Any(a => a.Id == answerId))
                {
                    // Single throws if one question holds two answers with the same id.
                    var currentAnswer = question.Answers.Single(a => a.Id == answerId);
                    foreach (var answer in question.Answers)
                    {
                        // Siblings are cleared only when the current answer is now positive.
                        // Unchecking it leaves the others as they are.
                        if (currentAnswer.IsPositiveAnswer && answer.Id != answerId)
                        {
                            answer.IsPositiveAnswer = false;
                        }
                    }
                }
            }
        }

        private bool ValidateQuestions()
        {
            foreach (var question in Questions)
            {
                // Equivalent to not-yet-submitted or at least one positive answer.
                question.IsValid = !IsSubmitted || (IsSubmitted && question.Answers.Any(a => a.IsPositiveAnswer));
            }

            // An empty question list counts as valid.
            return Questions.All(q => q.IsValid);
        }
    }
}
