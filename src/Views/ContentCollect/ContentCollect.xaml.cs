/*
 * Code-behind for a page that asks its bound view model to load exhibitors whenever the page
 * appears, and on a row tap passes that row's exhibitor id to the view model to open a details
 * page, then clears the selection.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.ContentCollect
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentCollect : ContentPage
    {
        public ContentCollect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every appearance, so coming back from a details page reloads the exhibitors.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.ContentCollect.ContentCollectViewModel contentCollectViewModel = this.BindingContext as ViewModel.ContentCollect.ContentCollectViewModel;

            // With no BindingContext, or one of another type, nothing is loaded.
            if (contentCollectViewModel != null)
            {
                await contentCollectViewModel.LoadExhibitors();
            }
        }

        void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // A null item returns here, before the selection is cleared.
            if (e.Item == null) return;

            ViewModel.ContentCollect.ContentCollectViewModel contentCollectViewModel = this.BindingContext as ViewModel.ContentCollect.ContentCollectViewModel;

            if (contentCollectViewModel != null)
            {
                Model.ContentCollect.ContentCollectExhibitorDTO exhibitor = e.Item as Model.ContentCollect.ContentCollectExhibitorDTO;
                contentCollectViewModel.NavigateToExhibitorDetailsPage(exhibitor.ExhibitorId);
            }

            ((ListView)sender).SelectedItem = null;
        }
    }
}
