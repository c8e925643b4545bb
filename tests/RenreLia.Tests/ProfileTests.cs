/*
 * Checks the profile screens opened by tapping the menu header: editing names, the card question
 * and the photo; listing and downloading invoices; and refusing invalid details. OpenProfile taps
 * the header's gesture recognizer and waits for the details page. ServerRegistration reads the
 * stored registration from the service, so each save is checked on the server as well as in the
 * view model. Header finds the header layout by climbing up from the first-name label.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Media;
using RenreLia.Model.Registrations;
using RenreLia.PhonePlatform;
using RenreLia.Resources;
using RenreLia.ViewModel.Profile;
using RenreLia.Views.Profile;
using Xamarin.Forms;
using Xunit;

namespace RenreLia.Tests
{
    public class ProfileTests : AppTest
    {

        [Fact]
        public void EditedNameAndPhotoAreSavedAndShownInTheMenuHeader()
        {
            LogIn();
            var vm = OpenProfile();
            var photo = Path.Combine(Phone.LocalFolder, "camera.png");
            // Writes a small image file to the phone's local folder for the faked camera to
            // return.
            File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));

            Phone.Invoke(() =>
            {
                vm.Forename.Value = "Alicia";
                // This command flips the card question's first answer, which the server later
                // holds as not positive.
                vm.CardQuestionLabelTapCommand.Execute(null);
                // The path must be set before NewPhotoCommand runs, since the faked camera returns
                // the file named here.
                CrossMedia.NextPhotoPath = photo;
                vm.NewPhotoCommand.Execute(null);
            });
            // Until it is saved, the new photo is shown from a stream.
            Phone.WaitFor(() => Phone.Invoke(() => vm.UserPhoto is StreamImageSource));
            // Opening the picker again and cancelling keeps the new photo.
            Phone.Invoke(() => vm.ExistingPhotoCommand.Execute(null));
            Phone.WaitFor(() => Phone.IsIdle);
            Phone.Invoke(() => vm.SaveUserCommand.Execute(null));
            // SavedVisible turns true once the save has completed.
            Phone.WaitFor(() => Phone.Invoke(() => vm.SavedVisible));

            var saved = ServerRegistration();
            Assert.Equal("Alicia", saved.Forename);
            Assert.False(saved.CardQuestion.Answers[0].IsPositiveAnswer);
            Assert.Equal("Alicia", Phone.Invoke(() => Master.MenuPage.UserFirstNameLabel.Text));
            // After the save, the header shows the photo by URI from the service's image endpoint,
            // keyed by the saved PhotoId; the cast fails if the source is still a stream.
            var headerPhoto = Phone.Invoke(() => ((UriImageSource)Header().Children.OfType<Image>().Single().Source).Uri);
            Assert.Equal($"{ServiceUrl}image/get/{saved.PhotoId}", headerPhoto.ToString());
            // Downloading that URI returns exactly the bytes written earlier, so the uploaded
            // photo was stored unchanged.
            Assert.Equal(File.ReadAllBytes(photo), new HttpClient().GetByteArrayAsync(headerPhoto).Result);
        }

        [Fact]
        public void DocumentsTabListsTheInvoicesAndDownloadOpensTheDocument()
        {
            LogIn();
            OpenProfile();

            // The details page is hosted in the ProfilePage tab container, whose second child is
            // the documents tab.
            Phone.Invoke(() => ((ProfilePage)Phone.VisiblePage.Parent).CurrentPage = ((ProfilePage)Phone.VisiblePage.Parent).Children[1]);
            // The invoice view model is null until its tab is created; the null-conditional makes
            // the comparison false until then instead of throwing.
            Phone.WaitFor(() => ViewModel<InvoiceViewModel>()?.Invoices.Count > 0 && Phone.IsIdle);

            var invoices = ViewModel<InvoiceViewModel>();
            // Sorted here because the order of the list is not asserted.
            Assert.Equal(new[] { 1001, 1002 }, invoices.Invoices.Select(i => i.InvoiceNo).OrderBy(n => n));
            var first = invoices.Invoices.Single(i => i.InvoiceNo == 1001);
            Assert.Equal(new DateTime(2026, 11, 2, 10, 0, 0), first.Date);
            // The download opens the invoice's service URL on the phone rather than fetching it
            // inside the app.
            Phone.Invoke(() => invoices.DownloadInvoiceCommand.Execute(first));

            var uri = $"{ServiceUrl}invoice/get/{first.Id}";
            Assert.Equal(uri, Phone.OpenedUris.Last());
            Assert.Contains("Invoice 1001", new HttpClient().GetStringAsync(uri).Result);
        }

        [Fact]
        public void EmptySurnameMalformedOrMissingEmailAreRefused()
        {
            LogIn();
            var vm = OpenProfile();

            Phone.Invoke(() => { vm.Surname.Value = ""; vm.SaveUserCommand.Execute(null); });
            Phone.WaitFor(() => Phone.IsIdle);
            // Only the surname error is expected, since the e-mail is still valid at this point.
            Assert.Equal(new[] { AppResource.FullUserDetails_SurnameRequired }, vm.Surname.Errors);

            Phone.Invoke(() => { vm.Surname.Value = "Smyth"; vm.Email.Value = "alice@"; vm.SaveUserCommand.Execute(null); });
            Phone.WaitFor(() => Phone.IsIdle);
            Assert.Equal(new[] { AppResource.FullUserDetails_EmailHasToBeCorrect }, vm.Email.Errors);
            // Neither refused save reached the server, which still holds the original surname.
            Assert.False(vm.SavedVisible);
            Assert.Equal("Smith", ServerRegistration().Surname);

            // A registration whose e-mail was removed on the platform opens with no e-mail.
            Send(HttpMethod.Put, "EventRegistration/EditEventRegistration", $"{{\"Id\":\"{SmithId}\",\"ContactDetails\":{{\"Email\":null}}}}");
            // Reopening the profile loads the registration again, so the emptied e-mail reaches
            // the form.
            vm = OpenProfile();
            Phone.Invoke(() => vm.SaveUserCommand.Execute(null));
            Phone.WaitFor(() => Phone.IsIdle);
            // With no e-mail at all, the first error is the required message rather than the
            // format one.
            Assert.Equal(AppResource.FullUserDetails_EmailRequired, vm.Email.Errors.First());
        }

        /// <summary>Taps the menu header and waits for the profile's first tab to load.</summary>
        private static FullUserDetailsViewModel OpenProfile()
        {
            Phone.Invoke(() => Header().GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(Header()));
            Phone.WaitFor(() => Phone.VisiblePage is FullUserDetailsPage && Phone.IsIdle, 30000);
            return ViewModel<FullUserDetailsViewModel>();
        }

        /// <summary>
        /// Three levels up from the label is the header StackLayout that carries the tap gesture
        /// and the photo Image; if the layout changes, this cast breaks.
        /// </summary>
        private static StackLayout Header() => (StackLayout)Master.MenuPage.UserFirstNameLabel.Parent.Parent.Parent;

        /// <summary>
        /// Goes through Send, so it reads the registration as the service currently holds it.
        /// </summary>
        private RegistrationDTO ServerRegistration() => JsonConvert.DeserializeObject<RegistrationDTO>(Send(HttpMethod.Get, "EventRegistration/GetCurrentEventRegistraiton", null));
    }
}
