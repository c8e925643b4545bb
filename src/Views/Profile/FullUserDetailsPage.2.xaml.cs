using RenreLia.Models;
using RenreLia.Services;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace RenreLia.Views.Profile
{
    public partial class FullUserDetailsPage : ContentPage
    {
        /// <summary>
        /// Fades a label in and then out again when it becomes visible
        /// </summary>
        private async void Begin(object sender, PropertyChangedEventArgs e)
        {
            // Fires for every property change, but only a label turning visible fades. Afterwards
            // it stays visible at opacity 0, so it must be hidden before it can replay.
            if (sender is Label success && e.PropertyName == IsVisibleProperty.PropertyName && success.IsVisible)
            {
                // Restarts from transparent: 0.5 s in, then 4.5 s out, 5 s in all.
                success.Opacity = 0;
                await success.FadeTo(1, 500, Easing.Linear);
                await success.FadeTo(0, 4500, Easing.Linear);
            }
        }
    }
}
