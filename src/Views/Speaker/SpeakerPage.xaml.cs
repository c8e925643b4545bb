/*
 * Lists speakers under a search bar and opens a SpeakerDetailsPage for a tapped speaker, with
 * seminars clickable. Two reload paths both pass the current search text to the bound
 * SpeakerViewModel. The UWP-only toolbar button calls RefreshAndLoad, and pull-to-refresh calls
 * LoadAndFilter.
 */
using CarouselView.FormsPlugin.Abstractions;
using RenreLia.Model.Speaker;
using RenreLia.Resources;
using RenreLia.ViewModel.Speaker;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Speaker
{
    public partial class SpeakerPage : ContentPage
    {
        public SpeakerPage()
        {
            InitializeComponent();

            Title = AppResource.Speaker_Title;

            // The refresh toolbar item is added only on UWP.
            if (Device.RuntimePlatform == Device.UWP)
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    Icon = new FileImageSource { File = "sync64.png" },
                    Text = AppResource.Global_Refresh,
                    Command = new Command(OnSyncItems)
                });
            }
        }

        public async void OnSyncItems()
        {
            var viewModel = BindingContext as SpeakerViewModel;

            if (viewModel != null)
            {
                await viewModel.RefreshAndLoad(this.searchBar.Text);
            }
        }

        private void Speakers_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The second constructor argument is left out, so seminars on the details page can be
            // tapped.
            Navigation.PushAsync(new SpeakerDetailsPage(e.Item as SpeakerDTO));
        }

        public async void OnRefresh(object sender, EventArgs e)
        {
            var viewModel = BindingContext as SpeakerViewModel;

            if (viewModel != null)
            {
                await viewModel.LoadAndFilter(this.searchBar.Text);
            }

            (sender as ListView)?.EndRefresh();
        }
    }
}
