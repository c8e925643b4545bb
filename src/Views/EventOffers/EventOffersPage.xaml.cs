/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time and loaded when the
 * page is constructed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.EventOffers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventOffersPage : ContentPage
    {
        #region Constructor

        public EventOffersPage()
        {
            // Named XAML elements stay unset until this call returns.
            InitializeComponent ();
        }

        #endregion

        #region Event Handlers

        public async void MissedOneTapped(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
