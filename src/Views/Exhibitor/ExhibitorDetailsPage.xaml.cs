/*
 * Shows one exhibitor. The constructor keeps the exhibitor and the map-link flag; when
 * InitializeComponent assigns the view model as binding context, both are copied into it and two
 * async view-model calls run. Tapping the map entry opens the floor plan at the exhibitor's stand
 * number.
 */
using System;
using RenreLia.Model.Exhibitor;
using RenreLia.ViewModel.Exhibitor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Exhibitor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExhibitorDetailsPage : ContentPage
    {
        private readonly ExhibitorDTO _exhibitor;
        private readonly bool _goToMapVisible;

        public ExhibitorDetailsPage(ExhibitorDTO exhibitor, bool goToMapVisible)
        {
            // Set before InitializeComponent, which assigns the BindingContext and so runs
            // OnBindingContextChanged.
            _exhibitor = exhibitor;
            _goToMapVisible = goToMapVisible;
            InitializeComponent();
        }

        /// <summary>
        /// Hands the exhibitor to the view model before its InitCommand runs on Appearing.
        /// </summary>
        protected override async void OnBindingContextChanged()
        {
            if (BindingContext is ExhibitorDetailsViewModel vm)
            {
                vm.Exhibitor = _exhibitor;
                vm.GoToMapVisible = _goToMapVisible;
                // The rating-setting check finishes before the activity is saved. Because the
                // method is async void, base.OnBindingContextChanged runs only after both calls
                // complete, which may be after the constructor has returned.
                await vm.CheckEnableExhibitorsRatingSetting();
                await vm.SaveRegistrationActivity();
            }
            base.OnBindingContextChanged();
        }

        private async void GoToMap_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new FloorPlan.FloorPlan(_exhibitor.StandNumber));
        }
    }
}
