/*
 * Code-behind for the attendees list page: it loads the compiled XAML view and handles taps on
 * attendee rows, either showing a no-connection popup or asking the bound view model to open the
 * meeting arrangement page.
 */
using RenreLia.Model.Attendees;
using RenreLia.ViewModel.Attendees;
using RenreLia.Views.Popups;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Attendees {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendeesPage : ContentPage {
        public AttendeesPage() {
            InitializeComponent();
        }

        private void AttendeeTapped(object sender, ItemTappedEventArgs e) {
            if (e.Item == null)
                return;

            ((ListView) sender).SelectedItem = null;

            // The popup push is not awaited. If the binding context is not an AttendeesViewModel,
            // the null-conditional call skips navigation silently.
            if (!CrossConnectivity.Current.IsConnected)
                PopupNavigation.PushAsync(new NoWifiPopup());
            else
                (BindingContext as AttendeesViewModel)?.NavigateToArrangeMeetingPage(e.Item as AttendeeDTO);
        }
    }
}
