using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Infrastructure.Scanner;
using RenreLia.Interfaces;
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
            var qrCode = QrCodeDecryptor.Decrypt(content);
            await _navigationManager.Navigation.PopModalAsync();
            await _navigationManager.Navigation.PushAsync(new BadgeLoginBackgroundPage(qrCode.BId));
        }
    }
}
