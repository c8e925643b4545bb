/*
 * Builds the side menu with the signed-in user's name and photo, a welcome line naming the current
 * event, and the menu list. The profile fields are read from the session manager at construction
 * and again whenever a FullUserDetailsViewModel sends the registration-changed message. The menu
 * items come from the bound MenuViewModel each time the page appears, and the edit-profile tap
 * opens the profile page as the new detail page.
 */
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Resources;
using RenreLia.ViewModel.Menu;
using RenreLia.ViewModel.Profile;
using RenreLia.Views.Profile;
using Unity;
using Xamarin.Forms;
using RenreLia.Services;

namespace RenreLia
{
    /// <summary>
    /// View allowing to display the master view yupon selecting an event in the EventSelection view
    /// It also allows to display information about an event manager and his/hers general information.
    /// </summary>
    public partial class MenuPage : ContentPage
    {
        private readonly ISessionManager _sessionManager;
        private readonly IImageUriProvider _imageUriProvider;
        private readonly INavigationManager _navigationManager;
        public MenuViewModel MenuViewModel;

        public ListView ListView => listView;

        public Label UserFirstNameLabel => userFirstName;
        public Label UserLastNameLabel => userLastName;
        public Label EventNameLabel => eventName;
        public MenuPage()
        {
            _sessionManager = new SessionManager();
            _imageUriProvider = new ImageUriProvider(new Infrastructure.Configuration());
            _navigationManager = App.Container.Resolve<INavigationManager>();

            InitializeComponent();

            UpdateProfile();

            Title = AppResource.Global_Menu;

            // The page itself is the subscriber, so the profile labels are refreshed after every
            // profile edit and not only when the page is created.
            MessagingCenter.Subscribe<FullUserDetailsViewModel>(this, "UserRegistrationDataChanged", _ =>
            {
                UpdateProfile();
            });
        }

        private void UpdateProfile()
        {
            var user = _sessionManager.Registration;

            // Missing name parts become empty strings, so the labels show blank text instead of
            // null.
            userFirstName.Text = user.Forename ?? "";
            userLastName.Text = user.Surname ?? "";
            var formattedName = new FormattedString();
            formattedName.Spans.Add(new Span() { Text = AppResource.MenuPage_Welcome });
            formattedName.Spans.Add(new Span() { Text = _sessionManager.Event.Name ?? "", FontAttributes = FontAttributes.Bold, FontSize = 18, TextColor = Color.Black });
            eventName.FormattedText = formattedName;

            // Without a photo id, a bundled placeholder image is shown instead of a server URI.
            if (user.PhotoId.HasValue)
                userPhoto.Source = _imageUriProvider.GetUri(user.PhotoId.Value);
            else
                userPhoto.Source = ImageSource.FromResource("RenreLia.Images.Menu.nophoto.png");
        }

        private void EditProfile_OnTapped(object sender, System.EventArgs e)
        {
            _navigationManager.SetNewDetailPage(new ProfilePage(), "");
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            MenuViewModel = BindingContext as MenuViewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The menu is synchronised, built and counted in this order before the list is bound.
            // The binding context has to be a MenuViewModel by the time the page appears.
            await MenuViewModel.SyncMenuItems();
            await MenuViewModel.BuildMenu();
            await MenuViewModel.GetNumberOfPendingMeetings();
            listView.ItemsSource = MenuViewModel.MasterPageItems;
        }
    }
}
