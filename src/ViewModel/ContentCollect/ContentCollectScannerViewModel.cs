/*
 * Handles the text read by a QR scanner shown as a modal page. When the device is online it looks
 * up the exhibitor for the scanned text, shows an alert if no exhibitor is found, and otherwise
 * asks whether to send contact details. It records the scan through the content-collect service
 * only if the user answers yes. When offline it closes the modal and shows a no-connection popup
 * instead.
 */
using RenreLia.Interfaces;
using RenreLia.Resources;
using RenreLia.Services;
using RenreLia.Views.ContentCollect;
using RenreLia.Views.Popups;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;
using Plugin.Connectivity;


namespace RenreLia.ViewModel.ContentCollect
{
    public class ContentCollectScannerViewModel : IScannerViewModel
    {
        private readonly INavigationManager _navigationManager;
        private readonly IExhibitorService _exhibitorService;
        private readonly IContentCollectService _contentCollectService;


        public ContentCollectScannerViewModel(INavigationManager navigationManager, IExhibitorService exhibitorService, IContentCollectService contentCollectService)
        {
            _navigationManager = navigationManager;
            _exhibitorService = exhibitorService;
            _contentCollectService = contentCollectService;

            CancelCommand = new Command(Cancel);
        }

        public ICommand CancelCommand { get; }

        /// <summary>
        /// The scanned text is passed unchanged both to the exhibitor lookup and to ScanExhibitor.
        /// </summary>
        public async Task ExecuteScan(string content)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                var exhibitorDTO = await _exhibitorService.GetExhibitor(content);
                // A null lookup result is treated as an unrecognised QR code.
                if (exhibitorDTO == null)
                {
                    await _navigationManager.CurrentPage.DisplayAlert(AppResource.Global_Alert, AppResource.Global_InvalidQrCode, AppResource.Global_OK);
                }
                else
                {
                    var sendContact = await _navigationManager.CurrentPage.DisplayAlert(AppResource.ContentCollect_SendContactDetails, string.Format(AppResource.ContentCollect_SendContactDetailsToExhibitor, exhibitorDTO.Name), AppResource.Global_Yes, AppResource.Global_No);
                    if (sendContact)
                    {
                        await _contentCollectService.ScanExhibitor(content);
                    }
                }
                // This runs after every online outcome, including an invalid code or the user
                // declining, so the scanner is always closed.
                await _navigationManager.Navigation.PopModalAsync();
            }
            else
            {
                // Offline, the scanner modal is popped and the popup is pushed on the Rg.Plugins
                // popup stack, which is separate from the page navigation stack.
                NoWifiPopup popupPage = new NoWifiPopup();
                _navigationManager.Navigation.PopModalAsync();
                PopupNavigation.PushAsync(popupPage, true);
            }
        }

        /// <summary>
        /// This is async void because Xamarin.Forms Command takes a plain Action.
        /// </summary>
        private async void Cancel()
        {
            await this._navigationManager.Navigation.PopModalAsync();
        }
    }
}
