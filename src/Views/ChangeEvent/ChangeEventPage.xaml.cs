/*
 * Handles a tap on a list item by giving the tapped venue group to the page's view model, popping
 * this page, then storing that group's name as the selected event in a shared locator view model.
 */
using System;
using RenreLia.Infrastructure.ViewModelLocator;
using RenreLia.ViewModel.ChangeEvent;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.ChangeEvent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeEventPage : ContentPage
    {
        public ChangeEventPage()
        {
            InitializeComponent();
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs itemTapped)
        {
            if (itemTapped.Item != null)
            {
                // Taps are ignored unless the binding context is a ChangeEventViewModel.
                var viewModel = this.BindingContext as ChangeEventViewModel;
                if (viewModel != null)
                {
                    viewModel.SetCurrentVenueGroup((itemTapped.Item as VenueDataGroupViewModel)?.VenueDataGroup);
                    await Navigation.PopAsync();
                    // Runs only after the pop completes.
                    ViewModelLocator.EventContextSelectionViewModel.SelectedEvent = (itemTapped.Item as VenueDataGroupViewModel)?.VenueDataGroup.Name;
                }
            }
        }
    }
}
