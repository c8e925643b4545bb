/*
 * Code-behind for a Xamarin.Forms page that lists exhibitors and hands loading, searching and
 * refreshing to the ExhibitorViewModel set as its BindingContext. The constructor fixes meetup
 * mode, sends every search-text change to Filter, resolves the exhibitor service and session
 * manager from App.Container, and builds the toolbar. Which toolbar items appear depends on the
 * view model: the product-filter item needs the feature enabled and meetup mode off, and the
 * favourites toggle rebuilds the whole toolbar so its icon follows the current state.
 */
using System;
using Xamarin.Forms;
using RenreLia.Model.Exhibitor;
using RenreLia.Resources;
using RenreLia.ViewModel.Exhibitor;
using RenreLia.Interfaces;
using Unity;
 
namespace RenreLia.Views.Exhibitor
{
    public partial class ExhibitorPage : ContentPage
    {
        /// <summary>
        /// Copied into the view model whenever the binding context changes, and used to hide the
        /// product-filter toolbar item.
        /// </summary>
        private readonly bool _meetupExhibitors;
        readonly IExhibitorService _exhibitorService;
        readonly ISessionManager _sessionManager;


        public ExhibitorPage() : this(false)
        {
        }

        public ExhibitorPage(bool meetupExhibitors = false)
        {
            _meetupExhibitors = meetupExhibitors;
            InitializeComponent();
            if (meetupExhibitors)
            {
                Title = "Meet the Buyer";
            }

            // The refresh toolbar item is added only on UWP and runs OnSyncItems.
            if (Device.RuntimePlatform == Device.UWP)
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    Icon = new FileImageSource {File = "sync64.png"},
                    Text = AppResource.Global_Refresh,
                    Command = new Command(OnSyncItems)
                });
            }

            // Each text change triggers a new LoadAndFilter with the full current text.
            searchBar.TextChanged += (sender, e) =>
            {
                Filter(searchBar.Text);
            };
            _exhibitorService = App.Container.Resolve<IExhibitorService>();
            _sessionManager = App.Container.Resolve<ISessionManager>();
            AddToolbarItems();
        }

        /// <summary>
        /// If BindingContext is not an ExhibitorViewModel, only the search item is added. Because
        /// of the await, the product-filter, favourites and search items are added after the caller
        /// has already returned.
        /// </summary>
        async void AddToolbarItems()
        {
            if (BindingContext is ExhibitorViewModel exhibitorViewModel)
            {
                if (await exhibitorViewModel.IsFilterByProductEnabled() && !_meetupExhibitors)
                {
                    var filterByProductsToolbarItem = new ToolbarItem
                    {
                        Icon = (FileImageSource) "searchByProducts.png",
                        Order = ToolbarItemOrder.Primary
                    };
                    filterByProductsToolbarItem.Clicked += ( sender, args ) =>
                    {
                        // Product filtering needs a selected venue data group. Without one, an
                        // alert is shown and no page is opened.
                        if (_sessionManager.CurrentVenueDataGroup == null)
                        {
                            DisplayAlert(AppResource.Global_Alert, AppResource.Exhibitor_SelectEvent, AppResource.Global_OK);
                            return;
                        }

                        Navigation.PushAsync(new FilterByProductsPage(exhibitorViewModel));
                    };
                    ToolbarItems.Add(filterByProductsToolbarItem);
                }

                // The icon shows the flag as read now, so it goes stale after a toggle unless the
                // toolbar is rebuilt.
                var onlyFavouriteExhibitorsVisible = exhibitorViewModel.OnlyFavouriteExhibitorsVisible;
                var favouritesToolbarItem = new ToolbarItem
                {
                    Icon = (FileImageSource) (onlyFavouriteExhibitorsVisible ? "favoriteHeart.png" : "favoriteHeartEmpty.png"),
                    Order = ToolbarItemOrder.Primary,
                    Command = exhibitorViewModel?.OnlyFavouriteExhibitorsCommand
                };
                favouritesToolbarItem.Clicked += ( sender, args ) =>
                {
                    // Clearing the toolbar and calling this method again re-reads the favourites
                    // flag and redraws every item with the matching heart icon.
                    ToolbarItems.Clear();
                    AddToolbarItems();
                };
                ToolbarItems.Add(favouritesToolbarItem);
            }

            ToolbarItems.Add(new ToolbarItem
            {
                Icon = (FileImageSource) "search.png",
                Order = ToolbarItemOrder.Primary,
                Command = (BindingContext as ExhibitorViewModel)?.ToggleSearchCommand
            });
        }

        async void Filter(string filter)
        {
            if (BindingContext is ExhibitorViewModel viewModel)
            {
                await viewModel.LoadAndFilter(filter);
            }
        }

        /// <summary>
        /// Refreshes the data first, then reloads it with the current search text.
        /// </summary>
        public async void OnSyncItems()
        {
            if (BindingContext is ExhibitorViewModel viewModel)
            {
                await viewModel.RefreshAndLoad(searchBar.Text);
            }
        }

        /// <summary>
        /// Reloads with the current search text without a data refresh, then stops the
        /// pull-to-refresh indicator of the ListView that raised the event.
        /// </summary>
        public async void OnRefresh(object sender, EventArgs e)
        {
            if (BindingContext is ExhibitorViewModel viewModel)
            {
                await viewModel.LoadAndFilter(searchBar.Text);
            }

            (sender as ListView)?.EndRefresh();
        }

        private void Exhibitors_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            Navigation.PushAsync(new ExhibitorDetailsPage((e.Item as ExhibitorDTO), true));
        }

        private async void FavouriteTapped(object sender, EventArgs e)
        {
            // The tapped Image is bound to one exhibitor. Its favourite flag is set to the
            // negation of its current value.
            if (sender is Image image && image.BindingContext is ExhibitorDTO exhibitorDTO)
            {
                await _exhibitorService.ChangeExhibitorFavouriteStatus(exhibitorDTO, !exhibitorDTO.Profile.IsFavourite);
            }
        }

        protected override async void OnBindingContextChanged()
        {
            // The meetup flag is passed to each new view model before the base handler runs.
            if (BindingContext is ExhibitorViewModel viewModel) viewModel.MeetupExhibitors = _meetupExhibitors;

            base.OnBindingContextChanged();
        }
    }
}
