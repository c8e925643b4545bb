using System;
using System.Linq;
using RenreLia.Model.Meetup;
using RenreLia.ViewModel.Meetup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Meetup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeetupPage : ContentPage
    {
        public MeetupPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows every meeting again; the view model also calls this after a refresh.
        /// </summary>
        public void AllMeetingsTapped(object sender, EventArgs e)
        {
            (BindingContext as MeetupViewModel)?.SelectAllMeetingsCommand.Execute(null);
        }

        private void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing SelectedItem below raises this event again with an empty selection.
            if (!(e.CurrentSelection.FirstOrDefault() is MeetingDTO meeting)) return;
            ((CollectionView)sender).SelectedItem = null;
            Navigation.PushAsync(new MeetingDetailsPage(meeting));
        }
    }
}
