/*
 * Builds a master-detail shell: the menu page is the master, and a home page wrapped in a
 * navigation page is the detail. Opening the menu refreshes its view model and rebinds the list;
 * selecting an item builds a page from the item's type and parameters, then either logs out and
 * replaces the app's main page or swaps the detail and closes the menu.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenreLia.Model;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.NavigationPage;
using Xamarin.Forms.PlatformConfiguration;
using RenreLia.Services;

namespace RenreLia
{
    public partial class MasterPage : MasterDetailPage
    {
        private readonly MenuPage _menuPage;
        public MasterPage()
        {
            InitializeComponent();
            _menuPage = new MenuPage();

            Master = _menuPage;
            var navigationPage = new NavigationPage(new HomePage());
            navigationPage.On<iOS>().SetHideNavigationBarSeparator(true);
            Detail = navigationPage;
            IsPresentedChanged += OnPresentedChanged;
            _menuPage.ListView.ItemSelected += OnItemSelected;
        }

        /// <summary>
        /// Runs on both open and close; the three awaits run in order, so the list is rebound only
        /// after all of them finish.
        /// </summary>
        private async void OnPresentedChanged(object sender, EventArgs e)
        {
            if (IsPresented)
            {
                await _menuPage.MenuViewModel.SyncMenuItems();
                await _menuPage.MenuViewModel.BuildMenu();
                await _menuPage.MenuViewModel.GetNumberOfPendingMeetings();
                _menuPage.ListView.ItemsSource = _menuPage.MenuViewModel.MasterPageItems;
            }
        }

        public MenuPage MenuPage
        {
            get { return _menuPage; }
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(e.SelectedItem is MasterPageItem item))
                return;

            var page = new NavigationPage((Page)Activator.CreateInstance(item.TargetType, item.Params));
            page.On<iOS>().SetHideNavigationBarSeparator(true);

            // The logout entry clears the session before the login page replaces the main page.
            if (item.DisableSideMenu)
            {
                new SessionManager().Logout();
                Application.Current.MainPage = page;
            }
            else
            {
                Title = item.Title;
                Detail = page;
                // Clearing the selection raises ItemSelected again with null, which the type check
                // above ignores, and lets the same item be picked again.
                _menuPage.ListView.SelectedItem = null;
                IsPresented = false;
            }
        }
    }
}
