/*
 * Hosts a ZXing camera scanner that looks only for QR codes, with a caller-supplied ContentView
 * laid over the camera feed in a single-cell Grid. The constructor builds the scanner view and
 * binds its state properties by name to whatever binding context it inherits. It also wires the
 * scan callback so that the first decoded result is passed on the main thread to the overlay's
 * binding context as an IScannerViewModel. Camera capture starts in OnAppearing and stops in
 * OnDisappearing, and the public methods let callers start, stop, pause or focus the scanner in
 * between.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;
using ZXing.Mobile;

namespace RenreLia.Views.Scanner
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScannerPage : ContentPage
    {
        private ZXingScannerView zxing;
        private INavigation _navigation;
        /// <summary>
        /// Latches on the first decoded result. Nothing in this class clears it, so every later
        /// scan callback on this page instance is ignored.
        /// </summary>
        private bool _hasScanned = false;

        /// <summary>
        /// Signature for handlers that take a decoded ZXing result.
        /// </summary>
        public delegate void ScanResultDelegate(ZXing.Result result);

        public event ScanResultDelegate OnScanResult;

        /// <summary>
        /// contentView is both the overlay and the target of scan results. When a scan arrives, its
        /// BindingContext must implement IScannerViewModel; otherwise the as-cast yields null and
        /// calling ExecuteScan throws a NullReferenceException.
        /// </summary>
        public ScannerPage(ContentView contentView, INavigation navigation)
        {
            InitializeComponent();
            _navigation = navigation;

            // Limiting decoding to QR_CODE keeps the reader from trying other symbologies on each
            // frame, and TryHarder gives up speed for better detection of hard-to-read codes.
            var opt = new MobileBarcodeScanningOptions()
            {
                PossibleFormats = new System.Collections.Generic.List<ZXing.BarcodeFormat>()
                {
                    ZXing.BarcodeFormat.QR_CODE
                },
                TryHarder = true
            };
            // Both delays are in milliseconds: at least one second passes between reported
            // results, and the scanner waits 10 ms between analysed frames.
            opt.DelayBetweenContinuousScans = 1000;
            opt.DelayBetweenAnalyzingFrames = 10;

            zxing = new ZXingScannerView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Options = opt,
                AutomationId = "zxingScannerView"
            };

            // These bindings name no source, so they resolve against the BindingContext the
            // scanner view inherits through the grid from the page. If that context has no
            // property with a given name, the scanner keeps its own default for it.
            zxing.SetBinding(ZXingScannerView.IsTorchOnProperty, new Binding("IsTorchOn"));
            zxing.SetBinding(ZXingScannerView.IsAnalyzingProperty, new Binding("IsAnalyzing"));
            zxing.SetBinding(ZXingScannerView.IsScanningProperty, new Binding("IsScanning"));
            zxing.SetBinding(ZXingScannerView.HasTorchProperty, new Binding("HasTorch"));
            zxing.SetBinding(ZXingScannerView.ResultProperty, new Binding("Result"));
            
            // The check and set of _hasScanned happen before any dispatch, so results that arrive
            // while ExecuteScan is still pending are dropped.
            zxing.OnScanResult += (result) =>
            {
                if (!_hasScanned)
                {
                    _hasScanned = true;

                    // Marshals the view model call onto the UI thread, since ExecuteScan may
                    // update bound UI or navigate. The delegate is async, so the scanner callback
                    // does not wait for it to finish.
                    Device.BeginInvokeOnMainThread(async () => {
                        await(contentView.BindingContext as ViewModel.IScannerViewModel).ExecuteScan(result.Text);
                    });
                }
            };

            var grid = new Grid() { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            // Children added later draw on top within the same cell, so the scanner must come
            // first for contentView to appear over the camera image.
            grid.Children.Add(zxing);
            grid.Children.Add(contentView);

            Content = grid;
        }

        /// <summary>
        /// Backing store for the top overlay text: empty string by default, one-way binding.
        /// </summary>
        public static readonly BindableProperty DefaultOverlayTopTextProperty =
            BindableProperty.Create(
            propertyName: "DefaultOverlayTopText",
            returnType: typeof(string),
            declaringType: typeof(Infrastructure.CustomPages.ZXingScannerPageCustom),
            defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// If using the default overlay this will set the top label text. Will not use if using a custom overlay
        /// </summary>
        public string DefaultOverlayTopText
        {
            get { return (string)GetValue(DefaultOverlayTopTextProperty); }
            set { SetValue(DefaultOverlayTopTextProperty, value); }
        }

        /// <summary>
        /// Backing store for the bottom overlay text: empty string by default, one-way binding.
        /// </summary>
        public static readonly BindableProperty DefaultOverlayBottomTextProperty =
            BindableProperty.Create(
             propertyName: "DefaultOverlayBottomText",
             returnType: typeof(string),
             declaringType: typeof(Infrastructure.CustomPages.ZXingScannerPageCustom),
             defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// If using the default overlay this will set the bottom label text. Will not use if using a custom overlay
        /// </summary>
        public string DefaultOverlayBottomText
        {
            get { return (string)GetValue(DefaultOverlayBottomTextProperty); }
            set { SetValue(DefaultOverlayBottomTextProperty, value); }
        }

        /// <summary>
        /// Backing store for the flash-button flag: false by default, one-way binding.
        /// </summary>
        public static readonly BindableProperty DefaultOverlayShowFlashButtonProperty =
            BindableProperty.Create(
             propertyName: "DefaultOverlayShowFlashButton",
             returnType: typeof(bool),
             declaringType: typeof(Infrastructure.CustomPages.ZXingScannerPageCustom),
             defaultValue: false, defaultBindingMode: BindingMode.OneWay);


        /// <summary>
        /// If using the default overlay this will determine if the toggle flash button should be shown. Will not use if using a custom overlay 
        /// </summary>
        public bool DefaultOverlayShowFlashButton
        {
            get { return (bool)GetValue(DefaultOverlayShowFlashButtonProperty); }
            set { SetValue(DefaultOverlayShowFlashButtonProperty, value); }
        }

        /// <summary>
        /// Stops scanning. Recommended to call it in OnDissapearing.
        /// </summary>
        public void StopScanning()
        {
            // Writes the scanner view directly rather than through the page's own IsScanning
            // property.
            zxing.IsScanning = false;
        }

        /// <summary>
        /// Starts scanning
        /// </summary>
        public void StartScanning()
        {
            // Writes the scanner view directly, like StopScanning, and does not touch the page's
            // IsScanning property.
            zxing.IsScanning = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Capture starts only after the base appearing logic has run, so the page is on screen
            // before the camera opens.
            zxing.IsScanning = true;
        }

        protected override void OnDisappearing()
        {
            // The camera is stopped before the base disappearing logic, so capture ends before the
            // page finishes leaving.
            zxing.IsScanning = false;
            base.OnDisappearing();
        }

        public void PauseAnalysis()
        {
            if (zxing != null)
            {
                // Turning off analysis keeps the camera preview running but stops frames from
                // being decoded, so OnScanResult does not fire until ResumeAnalysis.
                zxing.IsAnalyzing = false;
            }
        }

        public void ResumeAnalysis()
        {
            if (zxing != null)
            {
                zxing.IsAnalyzing = true;
            }
        }

        /// <summary>
        /// Single AutoFocus operation, not continuous
        /// </summary>
        public void AutoFocus()
        {
            // Focus in the middle of the view
            if (zxing != null)
            {
                // Runs one focus pass and returns; it does not enable continuous autofocus.
                zxing.AutoFocus();
            }
        }

        /// <summary>
        /// AutoFocus with custom area, not continuous
        /// </summary>
        public void AutoFocus(int x, int y)
        {
            if (zxing != null)
            {
                // The x and y values go to the scanner view unchanged, so they are in that view's
                // coordinate space.
                zxing.AutoFocus(x, y);
            }
        }

        #region Bindable Properties

        /// <summary>
        /// Page-level copies of the state names the scanner view binds to. The flags default to
        /// false and bind one-way by default.
        /// </summary>
        public static readonly BindableProperty IsTorchOnProperty =
            BindableProperty.Create(
            propertyName: "IsTorchOn",
            returnType: typeof(bool),
            declaringType: typeof(Infrastructure.CustomPages.ZXingScannerPageCustom),
            defaultValue: default(bool), defaultBindingMode: BindingMode.OneWay);

        public bool IsTorchOn
        {
            get { return (bool)GetValue(IsTorchOnProperty); }
            set { SetValue(IsTorchOnProperty, value); }
        }

        public static readonly BindableProperty IsAnalyzingProperty =
            BindableProperty.Create(
            propertyName: "IsAnalyzing",
            returnType: typeof(bool),
            declaringType: typeof(Infrastructure.CustomPages.ZXingScannerPageCustom),
            defaultValue: default(bool), defaultBindingMode: BindingMode.OneWay);


        public bool IsAnalyzing
        {
            get { return (bool)GetValue(IsAnalyzingProperty); }
            set { SetValue(IsAnalyzingProperty, value); }
        }

        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(
            propertyName: "IsScanning",
            returnType: typeof(bool),
            declaringType: typeof(Infrastructure.CustomPages.ZXingScannerPageCustom),
            defaultValue: default(bool), defaultBindingMode: BindingMode.OneWay);

        public bool IsScanning
        {
            get { return (bool)GetValue(IsScanningProperty); }
            set { SetValue(IsScanningProperty, value); }
        }

        public static readonly BindableProperty HasTorchProperty =
            BindableProperty.Create(
            propertyName: "HasTorch",
            returnType: typeof(bool),
            declaringType: typeof(Infrastructure.CustomPages.ZXingScannerPageCustom),
            defaultValue: default(bool), defaultBindingMode: BindingMode.OneWay);

        public bool HasTorch
        {
            get { return (bool)GetValue(HasTorchProperty); }
            set { SetValue(HasTorchProperty, value); }
        }

        /// <summary>
        /// Backing store for Result, which stays null until something sets it.
        /// </summary>
        public static readonly BindableProperty ResultProperty =
            BindableProperty.Create(
            propertyName: "Result",
            returnType: typeof(ZXing.Result),
            declaringType: typeof(Infrastructure.CustomPages.ZXingScannerPageCustom),
            defaultValue: default(ZXing.Result), defaultBindingMode: BindingMode.OneWay);

        public ZXing.Result Result
        {
            get { return (ZXing.Result)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }
        #endregion
    }
}
