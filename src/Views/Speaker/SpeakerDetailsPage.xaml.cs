/*
 * Shows one speaker's details and the seminars linked to that speaker. The speaker passed to the
 * constructor is handed to whichever SpeakerDetailsViewModel becomes the binding context. Each
 * time the page appears while a network connection exists, a speaker-details tracking entry is
 * saved. Tapping a seminar clears the row selection and, when allowed, fills the seminar's
 * relations and opens its details. The seminar list is sized to fit all its rows.
 */
using CarouselView.FormsPlugin.Abstractions;
using RenreLia.Interfaces;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.Seminar;
using RenreLia.Model.Speaker;
using RenreLia.Model.Tracking;
using RenreLia.Resources;
using RenreLia.ViewModel.Speaker;
using RenreLia.Views.Program;
using Plugin.Connectivity;
using System;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Speaker
{
    public partial class SpeakerDetailsPage : ContentPage
    {
        /// <summary>
        /// Kept from the constructor because the view model may only be attached later, when the
        /// binding context changes.
        /// </summary>
        private readonly SpeakerDTO _speaker;
        private readonly bool _seminarsClickable;
        /// <summary>
        /// Resolved once from the app's Unity container and used to fill a tapped seminar's
        /// relations before navigating.
        /// </summary>
        private ISeminarService _seminarService;
        public SpeakerDetailsPage(SpeakerDTO speaker, bool seminarsClickable = true)
        {
            _speaker = speaker;
            _seminarsClickable = seminarsClickable;

            _seminarService = App.Container.Resolve<ISeminarService>();

            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var viewModel = BindingContext as SpeakerDetailsViewModel;

            if (viewModel != null)
            {
                // The speaker is set again on every change to a SpeakerDetailsViewModel; binding
                // contexts of any other type are ignored.
                viewModel.Speaker = _speaker;
            }
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            if (CrossConnectivity.Current.IsConnected)
            {
                var trackingService = App.Container.Resolve<ITrackingService>();
                await trackingService.SaveUserActivityTracking(ETrackingTypeDTO.SpeakerDetails, null, _speaker.Id);
            }
        }

        private async void Seminar_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var listView = sender as ListView;

            if (listView != null)
            {
                // Clearing the selection removes the row highlight and lets the same seminar be
                // tapped again.
                listView.SelectedItem = null;
            }

            // When seminars are not clickable, a tap only clears the selection.
            if (_seminarsClickable)
            {
                var seminar = e.Item as SeminarDTO;

                await _seminarService.FillSeminarRelations(seminar);

                await Navigation.PushAsync(new SeminarDetails(seminar, false));

                seminar = null;
            }
        }

        private void ListView_OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is ListView listView && e.PropertyName == nameof(listView.ItemsSource))
            {
                // The height is row height times item count, for example 60 × 3 = 180; a null
                // ItemsSource makes the product null, so the height becomes 0.
                listView.HeightRequest = (listView.RowHeight * listView.ItemsSource?.GetCount()) ?? 0;
            }
        }
    }
}
