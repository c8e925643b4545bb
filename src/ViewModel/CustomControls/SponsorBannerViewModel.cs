/*
 * Drives a sponsor banner. InitCommand loads the banner id from a local setting into the notifying
 * BannerId, and OnSponsorImageClick decides where a tap leads. Stored custom page content wins and
 * is shown in a pushed CustomPage with a localized title. Otherwise, a well-formed absolute
 * redirect URL is opened outside the app, and if neither is usable nothing happens.
 */
using System;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model.Configuration;
using RenreLia.Resources;
using RenreLia.Views.CustomPage;
using MvvmHelpers;
using Xamarin.Forms;

namespace RenreLia.ViewModel.CustomControls
{
    public class SponsorBannerViewModel : ObservableObject
    {
        private readonly IConfigurationService _configurationService;
        private readonly INavigationManager _navigationManager;
        private Guid? _bannerId;

        public ICommand InitCommand { get; set; }
        public SponsorBannerViewModel(IConfigurationService configurationService, INavigationManager navigationManager)
        {
            _configurationService = configurationService;
            _navigationManager = navigationManager;
            InitCommand = new Command(Init);
        }

        /// <summary>
        /// BannerId stays null until InitCommand has run and this read has finished.
        /// </summary>
        private async void Init()
        {
            BannerId = await _configurationService.GetLocalSettingValue<Guid?>(ESettingType.SponsorBanner);
        }

        public Guid? BannerId
        {
            get => _bannerId;
            set
            {
                _bannerId = value;
                OnPropertyChanged(nameof(BannerId));
            }
        }

        public async void OnSponsorImageClick()
        {
            // Both settings are read on every tap, so changed settings apply without rebuilding
            // the view model. The URL is fetched even when page content takes precedence.
            var redirectUrl = await _configurationService.GetLocalSettingValue<string>(ESettingType.SponsorBannerRedirectUrl);
            

            var customPageContent = await _configurationService.GetLocalSettingValue<string>(ESettingType.SponsorBannerRedirectPageContent);
            if (!string.IsNullOrEmpty(customPageContent))
            {
                // The full path is needed because, inside RenreLia.ViewModel, a bare CustomPage
                // resolves to the RenreLia.ViewModel.CustomPage namespace before any using
                // directive is consulted.
                var customPage = new global::RenreLia.Views.CustomPage.CustomPage(customPageContent)
                {
                    Title = AppResource.SponsorBannerRedirectPage_Title
                };
                await _navigationManager.Navigation.PushAsync(customPage);
            }
            else if (!string.IsNullOrEmpty(redirectUrl) && Uri.IsWellFormedUriString(redirectUrl, UriKind.Absolute))
            {
                // A relative value such as /offers fails the absolute check above, so nothing
                // opens for it.
                Device.OpenUri(new Uri(redirectUrl));
            }
        }
    }
}
