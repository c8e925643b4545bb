/*
 * Drives the content-collect screen, which lists exhibitors and starts a scan. On init, when
 * online, it loads the exhibitor list from the content collect service. When offline, it shows
 * NoWifiPage in place of this page. StartScanningCommand opens a modal scanner only after camera
 * permission is granted. NavigateToExhibitorDetailsPage looks up an exhibitor by id and opens its
 * details page.
 */
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Interfaces;
using RenreLia.Model.ContentCollect;
using RenreLia.Resources;
using RenreLia.Views.ContentCollect;
using RenreLia.Views.Exhibitor;
using RenreLia.Views.Scanner;
using Plugin.Connectivity;
using Plugin.Permissions.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.ContentCollect
{
    public class ContentCollectViewModel : BaseViewModel
    {
        private readonly INavigationManager _navigationManager;
        private readonly IContentCollectService _contentCollectService;
        private readonly IExhibitorService _exhibitorService;
        private readonly IPermissionManager _permissionManager;
        private List<ContentCollectExhibitorDTO> _exhibitors;
        public ContentCollectViewModel(IConfigurationService configurationService, ISessionManager sessionManager,
            INavigationManager navigationManager, IContentCollectService contentCollectService, IExhibitorService exhibitorService, IPermissionManager permissionManager) :
            base(configurationService, sessionManager, false, true)
        {
            _navigationManager = navigationManager;
            _contentCollectService = contentCollectService;
            _exhibitorService = exhibitorService;
            _permissionManager = permissionManager;
            StartScanningCommand = new Command(StartScanning);
        }

        protected override async Task InitViewModel()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                await  LoadExhibitors();
            }
            else
            {
                // The offline page is pushed first and the page beneath it is removed afterwards,
                // so this screen is replaced instead of staying on the back stack.
                await _navigationManager.Navigation.PushAsync(new NoWifiPage());
                _navigationManager.RemovePreviousPageFromNavigationStack();
            }
        }

        public List<ContentCollectExhibitorDTO> Exhibitors
        {
            get { return _exhibitors; }
            // The setter raises change notification, so each load refreshes bound views.
            set { _exhibitors = value; OnPropertyChanged(nameof(Exhibitors)); }
        }

        public async Task LoadExhibitors()
        {
            Exhibitors = await _contentCollectService.GetContentCollectExhibitorDTO();
        }
        
        public ICommand StartScanningCommand { get; }
        /// <summary>
        /// async void because Command takes an Action; the command returns before the permission
        /// prompt is resolved, and exceptions here do not reach the caller.
        /// </summary>
        private async void StartScanning()
        {
            var isGranted = await _permissionManager.CheckAndAskIfNeeded(
                AppResource.Global_CameraPermission,
                AppResource.Global_PermissionNotGranted,
                Permission.Camera);
            if (isGranted)
            {
                // The scanner page is given the content-collect scanner view and the current
                // navigation object.
                await _navigationManager.Navigation.PushModalAsync(new ScannerPage(new ContentCollectScannerView(), _navigationManager.Navigation));
            }
        }
        
        public async void NavigateToExhibitorDetailsPage(Guid exhibitorId)
        {
            // When the lookup returns null, nothing happens. Otherwise the details page is pushed
            // without being awaited.
            var exhibitor = await _exhibitorService.GetExhibitor(exhibitorId);
            if (exhibitor != null)
                _navigationManager.Navigation.PushAsync(new ExhibitorDetailsPage(exhibitor, true));
        }


    }
}
