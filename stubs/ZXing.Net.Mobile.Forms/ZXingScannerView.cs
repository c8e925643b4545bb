// Stands in for ZXing.Net.Mobile.Forms' ZXingScannerView: the camera view; Show hands it a code as the camera would see one.
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public delegate void ScanResultDelegate(Result result);

        public event ScanResultDelegate OnScanResult;

        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false, BindingMode.TwoWay);

        public static readonly BindableProperty IsAnalyzingProperty =
            BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true, BindingMode.TwoWay);

        public static readonly BindableProperty IsTorchOnProperty =
            BindableProperty.Create("IsTorchOn", typeof(bool), typeof(ZXingScannerView), false, BindingMode.TwoWay);

        /// <summary>
        /// This camera has no torch.
        /// </summary>
        public static readonly BindableProperty HasTorchProperty =
            BindableProperty.Create("HasTorch", typeof(bool), typeof(ZXingScannerView), false, BindingMode.OneWayToSource);

        public static readonly BindableProperty ResultProperty =
            BindableProperty.Create(nameof(Result), typeof(Result), typeof(ZXingScannerView), null, BindingMode.OneWayToSource);

        public MobileBarcodeScanningOptions Options { get; set; }

        public bool IsScanning
        {
            get { return (bool)GetValue(IsScanningProperty); }
            set { SetValue(IsScanningProperty, value); }
        }

        public bool IsAnalyzing
        {
            get { return (bool)GetValue(IsAnalyzingProperty); }
            set { SetValue(IsAnalyzingProperty, value); }
        }

        public Result Result
        {
            get { return (Result)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        /// <summary>
        /// The camera sees a QR code holding the text. It is read only while the view scans and
        /// analyses; returns whether it was read.
        /// </summary>
        public bool Show(string text)
        {
            if (!IsScanning || !IsAnalyzing)
                return false;

            var result = new Result(text, null, null, BarcodeFormat.QR_CODE);
            Result = result;
            OnScanResult?.Invoke(result);
            return true;
        }

        public void AutoFocus()
        {
        }

        public void AutoFocus(int x, int y)
        {
        }
    }
}
