/*
 * Turns the text of a scanned code into a phone contact. ExecuteScan parses the content as a JSON
 * Contact and passes it to the phone contacts service. Cancel, or the end of any scan, closes the
 * modal scanner page. A parse or save failure is logged and reported in an alert before the page
 * closes.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model.PhoneContacts;
using RenreLia.Resources;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace RenreLia.ViewModel.BusinessCard
{
    public class BusinessCardScannerViewModel : IScannerViewModel
    {
        #region Private Members

        private readonly IPhoneContactsService _phoneContactService;
        private readonly INavigationManager _navigationManager;

        #endregion

        #region Constructor

        public BusinessCardScannerViewModel(IPhoneContactsService phoneContactService, INavigationManager navigationManager) : base()
        {
            _phoneContactService = phoneContactService;
            _navigationManager = navigationManager;

            #region Commands

            CancelCommand = new Command(Cancel);
            #endregion
        }

        #endregion

        #region Commands
        /// <summary>
        /// Bound to CancelCommand, which needs a void method; it only closes the modal scanner
        /// without touching contacts.
        /// </summary>
        async void Cancel()
        {
            await _navigationManager.Navigation.PopModalAsync();
        }

        #endregion

        #region Commands Getter
        
        public ICommand CancelCommand { get; }
        #endregion

        #region Scan Method

        public async Task ExecuteScan(string content)
        {

            try
            {
                // Any exception here or in the save call goes to the catch below, so bad content
                // never reaches the contacts service half-parsed.
                var contact = JsonConvert.DeserializeObject<Contact>(content);

                _phoneContactService.SaveToPhoneContacts(contact);
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                // If user doesn't have a valid json or doesn't have a Fusion barcode
                await _navigationManager.CurrentPage.DisplayAlert(AppResource.Global_Error, AppResource.Global_InvalidQrCode, AppResource.Global_OK);
            }

            // Runs after both the success path and the catch block, so a bad code closes the
            // scanner instead of leaving it open for another try.
            await _navigationManager.Navigation.PopModalAsync();
        }

        #endregion
    }
}
