/*
 * Lists seminars and opens a SeminarDetails page, passing true, when a seminar is tapped or
 * selected. It does not move anything itself on Next and Previous button clicks. It passes them on
 * to subscribers through two public events.
 */
using System;
using System.Linq;
using RenreLia.Model.Seminar;
using RenreLia.ViewModel.Programme;
using Xamarin.Forms;

namespace RenreLia.Views.Program
{
    public partial class SeminarView : ContentView
    {
        public SeminarView()
        {
            InitializeComponent();
        }

        async void Seminars_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as SeminarDTO;
            
            // Tapped items are cast to SeminarDTO, so the list must hold seminars.
            await Navigation.PushAsync(new SeminarDetails(item, true));
        }
        public event EventHandler nextClickEvent;
        public event EventHandler previousClickEvent;

        private void Next_Clicked(object sender, EventArgs e)
        {
            nextClickEvent?.Invoke(sender, e);
        }

        private void Previous_Clicked(object sender, EventArgs e)
        {
            previousClickEvent?.Invoke(sender, e);
        }

        private void OnCollectionViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing SelectedItem below raises this handler again with an empty selection, which
            // this check ignores.
            if (e.CurrentSelection.FirstOrDefault() != null)
            {               
                var collectionView = (CollectionView)sender;
                // Resetting the selection afterwards lets the same seminar be chosen again.
                Navigation.PushAsync(new SeminarDetails(((SeminarDTO)collectionView.SelectedItem), true));
                ((CollectionView)sender).SelectedItem = null;
            }
        }
    }
}
