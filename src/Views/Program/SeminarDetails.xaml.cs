/*
 * Shows the details page for one seminar. The constructor stores the seminar and a flag. When a
 * SeminarDetailsViewModel becomes the binding context, the page gives it the seminar, builds its
 * speakers and records a registration activity. Tapping a speaker loads that speaker's seminar
 * timings and opens their page, and tapping Q&A opens this seminar's questions page.
 */
using System;
using System.Collections.Generic;
using RenreLia.Model.Speaker;
using RenreLia.ViewModel.Programme;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenreLia.Model.Seminar;
using RenreLia.Resources;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Views.Speaker;
using RenreLia.Views.QA;
using CarouselView.FormsPlugin.Abstractions;
using Plugin.Connectivity;
using System.ComponentModel;

namespace RenreLia.Views.Program
{
    public partial class SeminarDetails : ContentPage
    {
        #region Private Fields

        private readonly SeminarDTO _seminar;

        /// <summary>
        /// When false, tapping a speaker only clears the selection and opens nothing.
        /// </summary>
        private readonly bool _speakersClickable;
        #endregion

        #region Public Constructors

        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="seminar">The seminar to be presented</param>
        /// <param name="speakersClickable">Indicates whether the speakers are clickable or not</param>
        public SeminarDetails(SeminarDTO seminar, bool speakersClickable = true)
        {
            _seminar = seminar;
            _speakersClickable = speakersClickable;
            // The fields are set first so that OnBindingContextChanged already sees _seminar if it
            // fires while the XAML loads.
            InitializeComponent();
        }

        #endregion

        #region Protected Overrideen Methods

        /// <summary>
        /// <see cref="BindableObject.OnBindingContextChanged"/>
        /// </summary>
        protected override async void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            var seminarVM = BindingContext as SeminarDetailsViewModel;

            // A null context or one of another type is ignored, so nothing is loaded or recorded.
            if (seminarVM != null)
            {
                seminarVM.Seminar = _seminar;
                seminarVM.InitializeSpeakers();
                await seminarVM.SaveRegistrationActivity();
            }
        }

        #endregion

        #region Private Methods

        private async void Speaker_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var listView = sender as ListView;
            // The selection is cleared so the tapped row does not stay highlighted.
            if (listView != null) 
                listView.SelectedItem = null;
            if (!_speakersClickable) 
                return;
            var speaker = e.Item as SpeakerDTO;
            // Loads every SeminarSpeakerDTO row for this speaker and attaches them before
            // navigating, so the speaker page gets the timings.
            var timings = await new Repository<SeminarSpeakerDTO>().Get(s => s.SpeakerId == speaker.Id);
            speaker.Seminars = timings;
            await Navigation.PushAsync(new SpeakerDetailsPage(speaker, false));
        }

        private void ListView_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var listView = sender as ListView;
            if (listView != null)
            {
                if (e.PropertyName == "ItemsSource")
                {
                    // Sizes the list to fit its rows, e.g. RowHeight 60 with 3 items gives 180. A
                    // null ItemsSource makes the product null, so the height becomes 0.
                    listView.HeightRequest = (listView.RowHeight * listView.ItemsSource?.GetCount()).GetValueOrDefault();
                }
            }
        }

        private async void QA_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new QAPage(_seminar.Id, _seminar.Name));
        }
        #endregion
    }
}
