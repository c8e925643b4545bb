using RenreLia.Infrastructure.CustomRenderers;
using RenreLia.Interfaces;
using RenreLia.Services;
using RenreLia.ViewModel.FloorPlan;
using System;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.FloorPlan
{
    public partial class FloorPlan : ContentPage
    {
        readonly string _standNumber;

        /// <summary>
        /// The parameterless form passes an empty string, not null.
        /// </summary>
        public FloorPlan() : this(string.Empty)
        {
        }

        public FloorPlan(string standNumber = null)
        {
            _standNumber = standNumber;
            InitializeComponent();

            Title = RenreLia.Resources.AppResource.FloorPlan_Title;

            FloorPlanWV.Navigating += FloorPlan_Navigating;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The stand number is applied only when the new binding context is a
            // FloorPlanViewModel.
            if (BindingContext is FloorPlanViewModel vm)
            {
                vm.StandNumber = _standNumber;
            }
        }

        async void FloorPlan_Navigating(object sender, WebNavigatingEventArgs e)
        {
            var url = e.Url.ToLower();

            if (url.Contains("http://standnumber/"))
            {
                e.Cancel = true;

                var standNumber = url.Replace("http://standnumber/", "");

                var exhibitorService = App.Container.Resolve<IExhibitorService>();

                var exhibitorDTO = await exhibitorService.GetExhibitorForStand(standNumber);

                // When no exhibitor is found, the link is still cancelled and nothing opens.
                if (exhibitorDTO != null)
                {
                    await Navigation.PushAsync(new Exhibitor.ExhibitorDetailsPage(exhibitorDTO, false));
                }
            }
        }
    }
}
