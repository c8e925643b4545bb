/*
 * Backs the business card screen. Barcode exposes the session's registration as JSON with the same
 * Contact shape that BusinessCardScannerViewModel.ExecuteScan parses, so a card shown here can be
 * read by that scanner. StartScanningCommand opens the modal scanner page for reading someone
 * else's card. It does so only once the camera and contacts permissions pass the permission
 * manager's check.
 */
using RenreLia.Interfaces;
using RenreLia.Model.Registrations;
using RenreLia.Resources;
using RenreLia.Views.BusinessCard;
using RenreLia.Views.Login;
using RenreLia.Views.Scanner;
using Newtonsoft.Json;
using Plugin.Permissions.Abstractions;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.BusinessCard
{
    public class BusinessCardViewModel : BaseViewModel
    {

        #region Private Members
        private readonly ISessionManager _sessionManager;
        private readonly INavigationManager _navigationManager;
        private readonly IPermissionManager _permissionManager;

        #endregion

        #region Constructor

        public BusinessCardViewModel(ISessionManager sessionManager, INavigationManager navigationManager, IConfigurationService configurationService, IPermissionManager permissionManager) : base(configurationService, sessionManager, true, true)
        {
            _sessionManager = sessionManager;
            _navigationManager = navigationManager;
            _permissionManager = permissionManager;

            #region Commands

            StartScanningCommand = new Command(StartScanning);

            #endregion
        }

        #endregion

        #region Commands

        /// <summary>
        /// If the permission check returns false, nothing is pushed and the command just ends.
        /// </summary>
        async void StartScanning()
        {
            // Ask devices permissions if needed
            if (await _permissionManager.CheckAndAskIfNeeded(AppResource.Global_CameraAndContactPermission, AppResource.Global_PermissionNotGranted, Permission.Camera, Permission.Contacts))
            {
                // The scanner page gets the navigation object so it can work with the same
                // navigation stack that this view model pushes onto.
                await _navigationManager.Navigation.PushModalAsync(new ScannerPage(new BusinessCardScannerView(), _navigationManager.Navigation));
            }
        }

        #endregion

        #region Commands Getter

        public ICommand StartScanningCommand { get; }

        #endregion

        #region Properties

        /// <summary>
        /// Expects the session to hold a registration; each read builds a new string from its
        /// current values, so the code stays in step with edits to the registration.
        /// </summary>
        public string Barcode
        {
            get
            {
                RegistrationDTO registration = _sessionManager.Registration;

                // Only these six fields are copied, so any other Contact members keep their
                // default values in the JSON.
                return JsonConvert.SerializeObject(new Model.PhoneContacts.Contact()
                {
                    Forename = registration.Forename,
                    Surname = registration.Surname,
                    Company = registration.Company,
                    JobTitle = registration.JobTitle,
                    Mobile = registration.Mobile,
                    Email = registration.Email
                });
            }
        }

        #endregion
    }
}
