/*
 * A popup page that displays a message while work runs. Show pushes it onto the popup stack,
 * SetMessage replaces the text while it is shown, and Dispose removes it.
 */
using System;
using System.Threading.Tasks;
using RenreLia.Interfaces;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace RenreLia
{
    public partial class CustomActivityIndicator : PopupPage, IDisposable, IIndicator
    {
        public CustomActivityIndicator(string message)
        {
            InitializeComponent();
            lMessage.Text = message;
            // Tapping the background does not close the popup, so it stays until Dispose is
            // called.
            CloseWhenBackgroundIsClicked = false;
        }

        public async Task Show()
        {
            await PopupNavigation.Instance.PushAsync(this);
        }

        public async void Dispose()
        {
            await PopupNavigation.Instance.RemovePageAsync(this);
        }

        public void SetMessage(string indicatorMessage)
        {
            lMessage.Text = indicatorMessage;
        }
    }
}
