/*
 * Opens a modal barcode scanner page with an overlay built in code. On a result it tries to read
 * the scanned text as a JSON contact, saves the contact to the phone if that works, and closes the
 * page. On iOS, a Cancel label in a top bar also pops the modal. The contacts service comes from
 * the Xamarin.Forms dependency service when the provider is constructed.
 */
using Newtonsoft.Json;
using Xamarin.Forms;
using ZXing.Mobile;
using RenreLia.Model.PhoneContacts;
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Interfaces;

namespace RenreLia.Infrastructure.Scanner
{
    public class ScannerProvider : IScannerProvider
    {
        private readonly IPhoneContactsService _phoneContactService;

        public ScannerProvider()
        {
            _phoneContactService = DependencyService.Get<IPhoneContactsService>();
        }

        /// <summary>
        /// Because the method is async void, the caller cannot await the modal push or catch its
        /// exceptions.
        /// </summary>
        public async void Run(INavigation navigation)
        {         
            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions();
            
            ContentView mainContentView = new ContentView() {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            StackLayout overlayLayout = new StackLayout() {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0)
            };
            
            mainContentView.Content = overlayLayout;

            StackLayout springTopLayout = new StackLayout() {
                VerticalOptions = LayoutOptions.Start
            };

            // Only iOS gets the Cancel bar. The SecondaryBackgroundColor key must exist in the
            // application resources, or the indexer throws.
            if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
            {
                StackLayout layout = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = (Color)Application.Current.Resources["SecondaryBackgroundColor"],
                    Padding = new Thickness(10, 30, 10, 10)
                };

                Label lblCancel = new Label()
                {
                    FontSize = 20,
                    HorizontalTextAlignment = TextAlignment.End,
                    Text = "Cancel",
                    TextColor = Color.White
                };

                TapGestureRecognizer cancelGesture = new TapGestureRecognizer();
                cancelGesture.Tapped += (s, e) => {
                    navigation.PopModalAsync();
                };

                lblCancel.GestureRecognizers.Add(cancelGesture);

                layout.Children.Add(lblCancel);

                springTopLayout.Children.Add(layout);
            }

            overlayLayout.Children.Add(springTopLayout);

            var scanPage = new ZXingScannerPageCustom(options, mainContentView);

            scanPage.OnScanResult += (result) => {
                // Stops scanning before the result is handled, so further frames are not decoded
                // while the page closes.
                scanPage.IsScanning = false;          
                
                // A code that holds no contact is not saved; the scanner still closes.
                Contact contact = null;
                try
                {
                    // A JsonException, such as plain text that is not JSON, leaves contact null,
                    // and the text "null" also yields null. Other exception types are not caught
                    // here.
                    contact = JsonConvert.DeserializeObject<Contact>(result.Text);
                }
                catch (JsonException)
                {
                }

                // Saving and popping are marshalled to the main thread because the result callback
                // may arrive off the UI thread, and navigation must run on it.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => {
                    if (contact != null)
                        _phoneContactService.SaveToPhoneContacts(contact);
                    navigation.PopModalAsync();
                });
            };

            await navigation.PushModalAsync(scanPage);
        }
    }
}
