/*
 * A popup page for accepting or declining a meeting. It shows the header and location section that
 * match the chosen status, hands the meeting and status to its view model once a binding context
 * is set, and adjusts spacing as sizes change. On iOS the page's own size sets its padding;
 * elsewhere the inner content's size sets its margin.
 */
using RenreLia.Model.Meetup;
using RenreLia.ViewModel.Meetup;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Meetup
{

    public partial class ChangeMeetingStatusPopup : PopupPage
    {
        /// <summary>
        /// Held until OnBindingContextChanged, because the view model can arrive after
        /// construction.
        /// </summary>
        private readonly MeetingDTO _meeting;
        private readonly EMeetingParticipantStatus _meetingParticipantStatus;

        public ChangeMeetingStatusPopup(MeetingDTO meeting, EMeetingParticipantStatus meetingParticipantStatus)
        {
            _meetingParticipantStatus = meetingParticipantStatus;
            _meeting = meeting;
            if (Device.RuntimePlatform == Device.iOS)
            {
                SizeChanged += ChangeMeetingStatusPopup_SizeChanged;
            }
            Animation = new UserAnimation();
            InitializeComponent();
            // The location section is shown only for ACCEPTED, so a declined meeting never asks
            // for a place.
            HeaderAcceptMeeting.IsVisible = LocationStackLayout.IsVisible = meetingParticipantStatus == EMeetingParticipantStatus.ACCEPTED;
            HeaderDeclineMeeting.IsVisible = meetingParticipantStatus == EMeetingParticipantStatus.DECLINED;
            // This must come after InitializeComponent, since content is a XAML element assigned
            // there.
            if (Device.RuntimePlatform != Device.iOS)
            {
                content.SizeChanged += Content_SizeChanged;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is ChangeMeetingStatusViewModel vm)
            {
                vm.MeetingParticipantStatus = _meetingParticipantStatus;
                vm.Meeting = _meeting;
            }

        }

        private void Content_SizeChanged(object sender, EventArgs e)
        {
            // With Height 1000, content under 700 gets the fixed margin; otherwise space is
            // floor((1000 - 500) / 2) = 250.
            if (content.Height < Height * 0.7)
            {
                innerContent.Margin = new Thickness(30, 15, 30, 10);
            }
            else
            {
                int space = (int)Math.Floor((Height - 500) / 2);
                innerContent.Margin = new Thickness(30, space, 30, space);
            }
            ForceLayout();
        }
        int space;
        private void ChangeMeetingStatusPopup_SizeChanged(object sender, EventArgs e)
        {
            var popup = sender as ChangeMeetingStatusPopup;
            // With Height 800, space is 150. Between 405 and 500 the space goes negative; for
            // example, 450 gives -25.
            if (popup.Height <= 405)
            {
                popup.Padding = new Thickness(30, 5, 30, -100);
            }
            else
            {
                space = (int)Math.Floor((popup.Height - 500) / 2);
                popup.Padding = new Thickness(30, space, 30, space);
            }
            popup.ForceLayout();
        }


        private void Picker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = sender as Picker;
            if (picker != null)
            {
                ErrorEmptyDropdown.IsVisible = false;
                // The free-text location entry appears only when the last item is picked. With no
                // items, -1 matches the unselected index.
                LocationEntryStackLayout.IsVisible = picker.SelectedIndex == (picker.Items.Count - 1);
            }
        }

        private void Entry_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            Entry entry = sender as Entry;
            if (entry != null)
            {
                ErrorEmptyEntry.IsVisible = entry.Text.Length == 0;
            }
        }
    }

    /// <summary>
    /// Preparing sets opacity to 0, so Appearing fades the content in from invisible over 250 ms
    /// and Disappearing fades it back out.
    /// </summary>
    class UserAnimation : IPopupAnimation
    {

        public void Preparing(View content, PopupPage page)
        {
            content.Opacity = 0;
        }
        public void Disposing(View content, PopupPage page)
        {
        }
        public async Task Appearing(View content, PopupPage page)
        {
            await content.FadeTo(1, 250);
        }
        public async Task Disappearing(View content, PopupPage page)
        {
            await content.FadeTo(0, 250);
        }
    }

}
