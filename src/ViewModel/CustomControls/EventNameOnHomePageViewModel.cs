/*
 * Exposes a notifying flag that says whether the home page shows the event name, read once from a
 * local setting when the view model is built.
 */
using MvvmHelpers;
using System;
using RenreLia.Interfaces;
using RenreLia.Model.Configuration;

namespace RenreLia.ViewModel.CustomControls
{
    public class EventNameOnHomePageViewModel : ObservableObject
    {
        private readonly IConfigurationService _configurationService;

        private bool _showEventNameOnHomePage;

        public EventNameOnHomePageViewModel(IConfigurationService configurationService, ISessionManager sessionManager)
        {
            _configurationService = configurationService;
            // ShowEventName is async void, so the constructor returns before the setting is read.
            // The flag starts false, and bound views update later through the setter's
            // notification.
            ShowEventName();
        }

        public bool ShowEventNameOnHomePage
        {
            get => _showEventNameOnHomePage;
            set
            {
                _showEventNameOnHomePage = value;
                OnPropertyChanged(nameof(ShowEventNameOnHomePage));
            }
        }

        private async void ShowEventName()
        {
            var showEventName = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.ShowEventNameOnHomePage);
            // A null (absent) setting counts as false.
            ShowEventNameOnHomePage = showEventName != null && showEventName.Value;
        }
    }
}
