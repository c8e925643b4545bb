/*
 * Code-behind for a seminar Q&A page that passes its seminar id to a QAViewModel binding context,
 * runs the view model's ticker only while visible, and forwards reaction taps and sent messages to
 * it.
 */
using System;
using RenreLia.ViewModel.QA;
using Xamarin.Forms;

namespace RenreLia.Views.QA
{
    public partial class QAPage : ContentPage
    {
        /// <summary>
        /// Held until a binding context arrives, then copied into it in OnBindingContextChanged.
        /// </summary>
        private readonly Guid _seminarId;
        public QAPage(Guid seminarId, string seminarName)
        {
            _seminarId = seminarId;
            InitializeComponent();
            Title = "QA";
            SeminarName.Text = seminarName;
        }

        /// <summary>
        /// The refresh timer is stopped here and started again when the page appears, so it runs
        /// only while the page is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as QAViewModel).Ticker._dispatcherTimer.Start();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as QAViewModel).Ticker._dispatcherTimer.Stop();
        }

        public async void OnRefresh(object sender, EventArgs e)
        {
            // Only ends the pull-to-refresh spinner; nothing is reloaded here.
            if (sender is ListView lst) lst.EndRefresh();
        }

        private async void QuestionReaction_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var question = e.Item as Model.QA.Question;
            // The view model toggles the reaction for the tapped question's id.
            await ((QAViewModel) BindingContext).SaveOrRemoveReaction(question.Id);
        }

        protected override async void OnBindingContextChanged()
        {
            if (BindingContext is QAViewModel viewModel)
            {
                viewModel.SeminarId = _seminarId;
            }
            base.OnBindingContextChanged();
        }

        private async void SendMessage_OnClicked(object sender, EventArgs e)
        {
            // Empty text, or text of 450 or more characters, is ignored and left in the box.
            if (!string.IsNullOrEmpty(Message.Text)
                && Message.Text.Length < 450)
            {
                await ((QAViewModel)BindingContext).SaveMessage(Message.Text);
                // Cleared only after the save completes, so the text stays if saving throws.
                Message.Text = string.Empty;
            }
        }
    }
}
