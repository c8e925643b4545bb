using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Infrastructure.Scanner;
using RenreLia.Interfaces;
using RenreLia.Resources;
using RenreLia.Views.Login;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Login
{
    /// <summary>
    /// Reads the e-badge QR code, closes the scanner and goes on to the badge login page.
    /// </summary>
    public class BadgeLoginScannerViewModel : IScannerViewModel
    {
        private readonly INavigationManager _navigationManager;

        public BadgeLoginScannerViewModel(INavigationManager navigationManager)
        {
            _navigationManager = navigationManager;
            CancelCommand = new Command(async () => await _navigationManager.Navigation.PopModalAsync());
        }

        public ICommand CancelCommand { get; }

        public async Task ExecuteScan(string content)
        {
            QrCode qrCode;
            try
            {
                qrCode = QrCodeDecryptor.Decrypt(content);
            }
            catch (Exception e)
            {
                // Text that is no e-badge's code: the alert, then the scanner closes.
                Debug.WriteLine(e);
                await _navigationManager.CurrentPage.DisplayAlert(AppResource.Global_Error, AppResource.Global_InvalidQrCode, AppResource.Global_OK);
                await _navigationManager.Navigation.PopModalAsync();
                return;
            }

            await _navigationManager.Navigation.PopModalAsync();
            await _navigationManager.Navigation.PushAsync(new BadgeLoginBackgroundPage(qrCode.BId));
        }
    }
}
