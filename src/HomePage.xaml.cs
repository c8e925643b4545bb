using RenreLia.ViewModel.HomePage;
using Xamarin.Forms;

namespace RenreLia
{
    /// <summary>
    /// View allowing to display a landing page for a selected event containing notifications
    /// </summary>
    public partial class HomePage : ContentPage
    {
        private HomePageViewModel _homePageViewModel;

        public HomePage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            _homePageViewModel = BindingContext as HomePageViewModel;
        }

        /// <summary>
        /// Menu items are synced, the page built and pending meetings counted, each awaited in
        /// turn, before the grid receives the rows and entries. A HomePageViewModel binding context
        /// is required.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await _homePageViewModel.SyncMenuItems();
            await _homePageViewModel.BuildHomePage();
            await _homePageViewModel.GetNumberOfPendingMeetings();
            menu.RowDefinitions = _homePageViewModel.Rows;
            // The entries are built anew on each appearing, so the previous ones are removed first.
            menu.Children.Clear();
            foreach (var homePageMenuEntry in _homePageViewModel.HomePageMenuEntries)
            {
                menu.Children.Add(homePageMenuEntry);
            }
        }
    }
}
