/*
 * End-to-end tests drive the app on a simulated phone: they log in, open menu pages, run scan
 * commands, hold codes before the scanner page and swipe offer cards. They then check view models,
 * alerts, contacts and the records the server returns over HTTP. Work on the UI goes through
 * Phone.Invoke, and Phone.WaitFor polls until a condition holds, so each step waits for the app to
 * settle before the next one runs.
 */
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenreLia.Infrastructure.CustomControls.SwipeCards.Views;
using RenreLia.Infrastructure.Scanner;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.PhoneContacts;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.BusinessCard;
using RenreLia.ViewModel.ContentCollect;
using RenreLia.ViewModel.EventOffers;
using RenreLia.ViewModel.MyEBadge;
using RenreLia.Views.EventOffers;
using RenreLia.Views.Exhibitor;
using RenreLia.Views.Scanner;
using Xamarin.Forms;
using Xunit;
using ZXing.Net.Mobile.Forms;

namespace RenreLia.Tests
{
    public class ScanningTests : AppTest
    {
        /// <summary>
        /// Server id of the exhibitor behind code "ACME01"; server records are matched against it.
        /// </summary>
        private const string AcmeId = "b0000000-0000-0000-0000-000000000001";

        [Fact]
        public void ScannedExhibitorCodeIsCollectedListedAndOnTheServer()
        {
            // Only Blue Ocean Foods is collected at first, so a count of two later means Acme
            // Robotics was added.
            var list = OpenContentCollect();
            Assert.Equal(new[] { "Blue Ocean Foods" }, list.Exhibitors.Select(e => e.ExhibitorName));

            Scan(list.StartScanningCommand, "ACME01");

            // No reply is queued here, so this confirmation goes ahead, unlike the false reply
            // queued in UnknownExhibitorCodeOrNoSendsNothing.
            var confirm = Phone.Alerts.Last();
            Assert.Equal(AppResource.ContentCollect_SendContactDetails, confirm.Title);
            Assert.Contains("Acme Robotics", confirm.Message);
            // Collecting finishes after the scanner closes, so the list is awaited before the
            // server is queried.
            Phone.WaitFor(() => list.Exhibitors.Count == 2);
            Assert.Contains(ServerCollected(), e => (string)e["ExhibitorId"] == AcmeId);

            // The row is tapped by its index in Exhibitors, so the Acme entry must be found rather
            // than assumed to be second.
            Phone.Invoke(() => Find<ListView>(Phone.VisiblePage).NotifyRowTapped(list.Exhibitors.FindIndex(e => e.ExhibitorName == "Acme Robotics"), null));
            Phone.WaitFor(() => Phone.VisiblePage is ExhibitorDetailsPage && Phone.IsIdle);
        }

        [Fact]
        public void UnknownExhibitorCodeOrNoSendsNothing()
        {
            var list = OpenContentCollect();

            Scan(list.StartScanningCommand, "NOPE99");
            // An unknown code ends in an invalid-QR alert instead of a confirmation.
            Assert.Equal(AppResource.Global_InvalidQrCode, Phone.Alerts.Last().Message);

            // Answers the next confirmation with no, so the ACME01 scan reaches the alert but
            // collects nothing.
            Phone.QueueReply(false);
            Scan(list.StartScanningCommand, "ACME01");
            Assert.Equal(AppResource.ContentCollect_SendContactDetails, Phone.Alerts.Last().Title);

            // The one remaining record is the existing Blue Ocean Foods entry, so neither scan
            // added anything.
            Assert.Single(ServerCollected());
            Assert.Single(list.Exhibitors);
        }

        [Fact]
        public void OwnCardHoldsTheVisitorsContactAndAScannedCardLandsInTheContacts()
        {
            LogIn();
            OpenMenu(AppResource.Home_BusinessCard);
            var card = ViewModel<BusinessCardViewModel>();
            // The business card page draws the visitor's own contact as JSON in its QR code.
            var own = JsonConvert.DeserializeObject<Contact>(ShownCode());
            Assert.Equal(("Alice", "Smith", "Smith Retail", "alice@smith.example"), (own.Forename, own.Surname, own.Company, own.Email));

            var other = new Contact { Forename = "Bob", Surname = "Jones", Company = "Jones Ltd", Email = "bob@jones.example" };
            // Clearing first lets Single() prove the scan added exactly one contact.
            Phone.Contacts.Clear();
            Scan(card.StartScanningCommand, JsonConvert.SerializeObject(other));

            // Comparing serialized forms makes every property match, not only the four that were
            // set.
            Assert.Equal(JsonConvert.SerializeObject(other), JsonConvert.SerializeObject(Phone.Contacts.Single()));
        }

        [Fact]
        public void EBadgeShowsTheVisitorAndAQrCodeOfTheBadge()
        {
            LogIn();
            OpenMenu(AppResource.Home_MyEBadge);
            var badge = ViewModel<MyEBadgeViewModel>();

            Assert.Equal(("Alice Smith", "Smith Retail", "RegCode: SMITH1"), (badge.FullName, badge.Company, badge.RegCode));
            // The badge code holds an encoded value that QrCodeDecryptor turns back into an object
            // carrying the badge id.
            Assert.Equal("B1001", QrCodeDecryptor.Decrypt(ShownCode()).BId);
        }

        [Fact]
        public void SwipeRightAcceptsAndPostsSwipeLeftSkips()
        {
            LogIn();
            Outdate<ExhibitorDTO>(exhibitor => exhibitor.Name == "Blue Ocean Foods");
            var offers = OpenOffers();
            Assert.Equal(new[] { "Acme Robotics", "Blue Ocean Foods" }, offers.ExhibitorOffers.Select(o => o.ExhibitorName));

            // A positive dx drags the top card right and a negative dx drags it left; Acme
            // Robotics is on top.
            Swipe(200);
            Swipe(-200);
            Phone.WaitFor(() => offers.NoOfLikedOffers == 1 && offers.NoOfDisLikedOffers == 1);

            Assert.Equal(new[] { AcmeId, AcmeId }, JourneyExhibitorScans());
            Phone.Invoke(() => offers.RefreshEventOffersCommand.Execute(null));
            // After a refresh, only Blue Ocean Foods is offered again.
            Phone.WaitFor(() => offers.ExhibitorOffers.Count == 1 && offers.ExhibitorOffers[0].ExhibitorName == "Blue Ocean Foods");

            Phone.Invoke(() => offers.AcceptedEventOffersCommand.Execute(null));
            Phone.WaitFor(() => Phone.VisiblePage is AcceptedEventOffersPage && Phone.IsIdle);
            Assert.Equal(new[] { "Acme Robotics" }, ViewModel<EventOffersViewModel>().AcceptedExhibitorOffers.Select(o => o.ExhibitorName));
        }

        [Fact]
        public void AcceptedOfferIsNotOfferedAgainAfterARestart()
        {
            LogIn();
            var offers = OpenOffers();
            Swipe(200);
            Phone.WaitFor(() => offers.NoOfLikedOffers == 1 && Phone.IsIdle);

            // Restarts the app; reaching HomePage gets a longer wait of 30000.
            StartApp();
            Phone.WaitFor(() => Phone.VisiblePage is HomePage && Phone.IsIdle, 30000);
            offers = OpenOffers();
            Phone.WaitFor(() => Phone.IsIdle);

            // The offer accepted before the restart is no longer shown.
            Assert.Equal(new[] { "Blue Ocean Foods" }, offers.ExhibitorOffers.Select(o => o.ExhibitorName));
        }

        private static EventOffersViewModel OpenOffers()
        {
            OpenMenu(AppResource.Home_ExhibitorOffer);
            var offers = ViewModel<EventOffersViewModel>();
            // The list loads after the page opens; null means not yet loaded, while an empty list
            // means loaded.
            Phone.WaitFor(() => offers.ExhibitorOffers != null);
            return offers;
        }

        private static ContentCollectViewModel OpenContentCollect()
        {
            LogIn();
            OpenMenu(AppResource.Menu_ContentCollect);
            var list = ViewModel<ContentCollectViewModel>();
            Phone.WaitFor(() => list.Exhibitors != null);
            return list;
        }

        /// <summary>Opens the scanner through the command, holds the code before the camera, waits for the scanner to close.</summary>
        private static void Scan(System.Windows.Input.ICommand start, string code)
        {
            Phone.Invoke(() => start.Execute(null));
            // The code is only shown once the scanner page is up and the app is idle.
            Phone.WaitFor(() => Phone.VisiblePage is ScannerPage && Phone.IsIdle);
            Assert.True(Phone.ShowCode(code));
            // Callers read results right after this, so the helper returns only after the scanner
            // has left the screen.
            Phone.WaitFor(() => !(Phone.VisiblePage is ScannerPage) && Phone.IsIdle);
        }

        /// <summary>The value of the QR code the page on screen draws.</summary>
        private static string ShownCode() => Phone.Invoke(() => Find<ZXingBarcodeImageView>(Phone.VisiblePage).BarcodeValue);

        /// <summary>Drags the top card sideways by dx and lets it go.</summary>
        private static void Swipe(double dx) => Phone.Invoke(() =>
        {
            var stack = Find<CardStackView>(Phone.VisiblePage);
            var card = stack.Content;
            // The cast gives access to the Send methods that fake a drag; the same gesture id 1
            // ties start, move and end together.
            IPanGestureController pan = card.GestureRecognizers.OfType<PanGestureRecognizer>().Single();
            pan.SendPanStarted(card, 1);
            pan.SendPan(card, dx, 0, 1);
            pan.SendPanCompleted(card, 1);
        });

        /// <summary>
        /// Blocks on .Result to read the server's content-collect records for registration SmithId.
        /// </summary>
        private JArray ServerCollected() =>
            JArray.Parse(new HttpClient().GetStringAsync($"{ServiceUrl}ContentCollect/GetAll?registrationId={SmithId}").Result);

        /// <summary>The exhibitors of the visitor's exhibitor scans in My journey, as the server keeps them.</summary>
        private string[] JourneyExhibitorScans() =>
            JArray.Parse(new HttpClient().GetStringAsync($"{ServiceUrl}Scan?registrationId={SmithId}").Result)
                .Where(s => (int)s["ScanType"] == 1).Select(s => (string)s["ExhibitorId"]).ToArray();
    }
}
