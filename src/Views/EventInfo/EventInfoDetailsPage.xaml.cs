/*
 * Shows one event-info item: its description is wrapped in a small HTML page for the web view, and
 * its name is shown in upper case. On Android, taps on mailto: and tel: links in that web view are
 * cancelled and sent to the messaging plugin's email composer or phone dialer instead. Each time
 * the page appears while the device is connected, a tracking entry is saved for this item's id.
 */
using RenreLia.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using Unity;
using Plugin.Connectivity;
using RenreLia.Services;
using Plugin.Messaging;
using Xamarin.Essentials;

namespace RenreLia.Views.EventInfo
{
    public partial class EventInfoDetailsPage : ContentPage
    {
        readonly Model.EventInfo.EventInfoDTO _eventInfo;

        public EventInfoDetailsPage(Model.EventInfo.EventInfoDTO eventInfo)
        {
            InitializeComponent();

            _eventInfo = eventInfo;

            Title = RenreLia.Resources.AppResource.EventInfo_Title;

            // The description goes into the page as raw HTML, so its own markup renders. The
            // doubled braces in the interpolated string produce the literal CSS braces.
            eventInfoDetails.Source = new HtmlWebViewSource
            {
                Html = $@"
                <html>
                <head>
				<style>
				* {{
					font-family:Arial;
				}}
				</style>
                <meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=1' />
                </head>
                <body> 
                <div style='Margin: 2%;'>{eventInfo.Description}<div>
                </body>
                </html>
                "
            };

            eventInfoLabel.Text = eventInfo.Name.ToUpper();
        }

        void EventInfoDetails_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // On other platforms this handler leaves navigation alone and the web view follows the
            // link itself.
            if (e.Url.StartsWith("mailto:") && Device.RuntimePlatform == Device.Android)
            {
                e.Cancel = true;

                string email = e.Url.Remove(0, "mailto:".Length);

                var emailMessenger = CrossMessaging.Current.EmailMessenger;

                // The link is already cancelled, so if no email can be sent the tap has no effect.
                if (emailMessenger.CanSendEmail)
                {
                    var message = new EmailMessageBuilder().To(email).Build();

                    emailMessenger.SendEmail(message);
                }
            }

            if (e.Url.StartsWith("tel:") && Device.RuntimePlatform == Device.Android)
            {
                e.Cancel = true;

                string phoneNumber = e.Url.Remove(0, "tel:".Length);

                var phoneMessenger = CrossMessaging.Current.PhoneDialer;

                if (phoneMessenger.CanMakePhoneCall)
                {
                    phoneMessenger.MakePhoneCall(phoneNumber);
                }
            }
        }

        protected async override void OnAppearing()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                var trackingService = App.Container.Resolve<ITrackingService>();

                // The tracking call is awaited before base.OnAppearing runs. When the device is
                // offline, nothing is recorded.
                await trackingService.SaveUserActivityTracking(Model.Tracking.ETrackingTypeDTO.UsefulInfo, _eventInfo.Id, null);
            }

            base.OnAppearing();
        }
    }
}
