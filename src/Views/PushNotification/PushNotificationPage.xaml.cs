/*
 * Lists push notifications. Selecting one asks the view model to expand or collapse its message.
 * Tapping a notification's redirect area opens its link, or the poll page for poll notifications.
 * The redirect handler reads the id, type and link from labels at fixed positions in the tapped
 * element's parent grid.
 */
using RenreLia.Infrastructure.CustomRenderers;
using RenreLia.ViewModel.PushNotification;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.PushNotification
{
    public partial class PushNotificationPage : ContentPage
    {
        public PushNotificationPage()
        {
            InitializeComponent();
        }

        private void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing SelectedItem at the end raises this handler again with an empty selection;
            // this check ends that call.
            if (e.CurrentSelection.FirstOrDefault() == null)
            {
                return;
            }

            var collection = (CollectionView)sender;
            var viewModel = BindingContext as PushNotificationViewModel;
            // The "as" cast passes null to the view model if the selected item is not a
            // PushNotification.
            var currentPushNotification = e.CurrentSelection.FirstOrDefault() as Model.PushNotifications.PushNotification;
            viewModel.HideOrExpandMessage(currentPushNotification);

            collection.SelectedItem = null;
        }

        private async void Redirect_OnTapped(object sender, EventArgs e)
        {
            var stackLayout = (StackLayout)sender;

            var grid = (Grid)stackLayout.Parent;

            // Children 2, 4 and 5 must be labels, in the order laid out by the item template.
            // Reordering that template changes which values are read here or makes these casts
            // throw.
            var notificationIdLabel = (Label)grid.Children[2];
            var notificationTypeLabel = (Label)grid.Children[4];
            var notificationLinkLabel = (Label)grid.Children[5];

            // A non-empty link wins over the type. A link that is no absolute address does nothing.
            if (!string.IsNullOrEmpty(notificationLinkLabel.Text))
            {
                if ((Uri.IsWellFormedUriString(notificationLinkLabel.Text, UriKind.Absolute)))
                {
                    #region URL

                    // TryOpenAsync returns false when nothing can open the address; that result is
                    // not used.
                    await Launcher.TryOpenAsync(notificationLinkLabel.Text);

                    #endregion
                }
            }
            else if (notificationTypeLabel.Text != "0" && int.TryParse(notificationTypeLabel.Text, out int notificationTypeId))
            {
                // A type of "0" or a non-numeric type never reaches this point. Among parsed
                // types, only Poll opens a page.
                if (notificationTypeId == (int)Model.PushNotificationType.PushNotificationTypeDTO.Poll)
                {
                    await Navigation.PushAsync(new Poll.PollPage());
                }
            }
        }
    }
}
