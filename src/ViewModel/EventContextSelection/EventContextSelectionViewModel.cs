/*
 * Supplies a header that shows which event, held as a venue data group, is being viewed, and
 * whether the user may change it. InitViewModel reads the EnableEventContextSelection local
 * setting, sets SelectedEvent from the session's current venue data group, and subscribes to
 * "VenueDataGroupChanged" messages from SessionManager. That subscription keeps the label in step
 * with later changes. ChangeEventContextCommand opens ChangeEventPage on the navigation stack.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;
using RenreLia.Resources;
using RenreLia.ViewModel;
using RenreLia.Interfaces;
using RenreLia.Services;
using RenreLia.Model.Configuration;
using RenreLia.Model.VenueDataGroup;
using RenreLia.Views.ChangeEvent;

namespace RenreLia.ViewModel.EventContextSelection
{
    public class EventContextSelectionViewModel : BaseViewModel
    {
        private readonly ISessionManager _sessionManager;
        private readonly INavigationManager _navigationManager;
        private readonly IConfigurationService _configurationService;
        private readonly IOfflineSyncManager _offlineSyncManager;
        private readonly IVenueDataGroupService _venueDataGroupService;

        private string _selectedEvent;
        private bool _enableEventContextSelection;

        public bool EnableEventContextSelection
        {
            get => _enableEventContextSelection;
            // A change is announced only when the new value is true. Setting it to false just
            // updates the field.
            set
            {
                _enableEventContextSelection = value;
                if (_enableEventContextSelection)
                {
                    OnPropertyChanged(nameof(EnableEventContextSelection));
                }
            }
        }

        public string SelectedEvent
        {
            // A null name means all events. The label then becomes the upper-cased "all events"
            // resource, or an empty string if that resource is null. Otherwise the prefix and name
            // are joined and upper-cased, so a prefix "Currently viewing" with name "Expo" gives
            // "CURRENTLY VIEWING EXPO".
            get
            {
                if (_selectedEvent != null)
                {
                    return $"{AppResource.EventSelection_CurrentlyViewing} {_selectedEvent}".ToUpper();
                }
                else
                {
                    return AppResource.EventSelection_SelectedAllEvents?.ToUpper() ?? "";
                }
            }
            // Stores the raw event name, not the formatted label. Null selects the all-events
            // text.
            set
            {
                _selectedEvent = value;
                OnPropertyChanged(nameof(SelectedEvent));
            }
        }


        public ICommand ChangeEventContextCommand { get; }
        public EventContextSelectionViewModel(
            INavigationManager navigationManager,
            IConfigurationService configurationService,
            ISessionManager sessionManager,
            IOfflineSyncManager offlineSyncManager,
            IVenueDataGroupService venueDataGroupService) : base(configurationService, sessionManager, false, false)
        {
            _sessionManager = sessionManager;
            _navigationManager = navigationManager;
            _configurationService = configurationService;
            _offlineSyncManager = offlineSyncManager;
            _venueDataGroupService = venueDataGroupService;

            ChangeEventContextCommand = new Command(() =>
            {
                _navigationManager.Navigation.PushAsync(new ChangeEventPage());
            });
        }
        protected override async Task InitViewModel()
        {
            var eventContextSetting = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.EnableEventContextSelection);
            // A missing setting (null) counts as disabled.
            EnableEventContextSelection = eventContextSetting.HasValue && eventContextSetting.Value;
            // Reads the same setting again and assigns the same property.
            await SetEventContextSelectionVisibility();
            SelectedEvent = _sessionManager.CurrentVenueDataGroup?.Name;

            // The subscriber is this instance. A null group in the message switches the label back
            // to all events.
            MessagingCenter.Subscribe<SessionManager, VenueDataGroupDTO>(this, "VenueDataGroupChanged", (sender, arg) =>
            {
                SelectedEvent = arg?.Name;
            });
        }
        private async Task SetEventContextSelectionVisibility()
        {
            var eventContextSetting = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.EnableEventContextSelection);
            EnableEventContextSelection = eventContextSetting.HasValue && eventContextSetting.Value;
        }
    }
}
