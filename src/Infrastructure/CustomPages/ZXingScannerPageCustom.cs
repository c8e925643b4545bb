/*
 * Hosts a ZXingScannerView under an optional overlay and re-raises its results as the page's own
 * OnScanResult event, with scanning tied to the page's visibility.
 */
using Xamarin.Forms;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace RenreLia.Infrastructure.CustomPages
{
    /// <summary>
    /// Full-screen camera scanner with a custom overlay drawn on top; scans while shown.
    /// </summary>
    public class ZXingScannerPageCustom : ContentPage
    {
        private readonly ZXingScannerView _zxing;

        public delegate void ScanResultDelegate(ZXing.Result result);

        public event ScanResultDelegate OnScanResult;

        public ZXingScannerPageCustom(MobileBarcodeScanningOptions options, View customOverlay)
        {
            _zxing = new ZXingScannerView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Options = options
            };
            // OnScanResult is read when each result arrives, so handlers added after construction
            // still receive it; with none attached the result is dropped.
            _zxing.OnScanResult += result => OnScanResult?.Invoke(result);

            var grid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            grid.Children.Add(_zxing);
            // Added after the scanner so the grid draws it on top; null leaves the bare scanner
            // view.
            if (customOverlay != null)
            {
                grid.Children.Add(customOverlay);
            }

            Content = grid;
        }

        public bool IsScanning
        {
            get { return _zxing.IsScanning; }
            set { _zxing.IsScanning = value; }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Scanning starts each time the page appears and stops when it disappears, so it runs
            // only while the page is shown.
            IsScanning = true;
        }

        protected override void OnDisappearing()
        {
            IsScanning = false;
            base.OnDisappearing();
        }
    }
}
