using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace RenreLia.Views.Popups
{
	public partial class NoWifiPopup : PopupPage
	{
        /// <summary>
        /// Class is used to show the "No Wifi" popup on the bottom of the screen when the user is on the schedule page.
        /// </summary>
		public NoWifiPopup()
		{
			InitializeComponent();
            // This runs again on every resize, such as rotation, so the band stays 350 high.
            SizeChanged += NoWifiPopup_SizeChanged;
            // Popup should not close when the background is clicked. When this is closed then user has to fully close the app to come out of the schedule.So if this popup closes when the background is clicked then it will be hard to navigate to the other page.
            CloseWhenBackgroundIsClicked = false;
        }

        void NoWifiPopup_SizeChanged(object sender, EventArgs e)
        {
            // Calculating the actual height purely for designing purpose
            var popup = sender as NoWifiPopup;
            // Keeps a 350-high band for the content. For example, a 750-high page gets (750 - 350)
            // / 2 = 200 padding at the top and bottom.
            var newheight = (popup.Height - 350) /2;
            //Setting extra padding at the top to make it bottom sheet like popup
            popup.Padding = new Thickness(10, newheight, 10, newheight);
            // Applies the new padding now instead of waiting for the next layout pass.
            popup.ForceLayout();

        }

     

        async void Cancel_OnClicked(object sender, EventArgs e)
        {
            await PopupNavigation.PopAsync(true);
        }
    }
}
