/*
 * Lets the user choose which venue data group the session works with. InitViewModel loads the
 * groups stored on the device and wraps each with a Selected flag that is true when its Id matches
 * the session's current group. It then sets IsAnyEventSelected from those flags.
 * AfterInitViewModel syncs entities through the offline sync manager only when the device reports
 * a connection. Both commands pop the page, and SelectAllShowCommand first clears the session's
 * current group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenreLia.Interfaces;
using RenreLia.Model.VenueDataGroup;
using Plugin.Connectivity;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.ChangeEvent
{
    /// <summary>
    /// Pairs a group DTO with its selection state. Its properties raise no change notification, so
    /// a view only sees new values when the whole list is replaced.
    /// </summary>
    public class VenueDataGroupViewModel
    {
        public VenueDataGroupDTO VenueDataGroup { get; set; }

        public bool Selected { get; set; }
    }

    public class ChangeEventViewModel : BaseViewModel
    {
        private List<VenueDataGroupViewModel> _venueDataGroups;
        private readonly IVenueDataGroupService _venueDataGroupService;
        private readonly IOfflineSyncManager _offlineSyncManager;
        private readonly ISessionManager _sessionManager;
        private readonly INavigationManager _navigationManager;
        private bool _isAnyEventSelected;

        public ICommand HideCommand { get; }
        public ICommand SelectAllShowCommand { get; }
        public ChangeEventViewModel(IConfigurationService configurationService, IVenueDataGroupService venueDataGroupService, IOfflineSyncManager offlineSyncManager, ISessionManager sessionManager, INavigationManager navigationManager) : base(configurationService, sessionManager, false, true)
        {
            _venueDataGroupService = venueDataGroupService;
            _offlineSyncManager = offlineSyncManager;
            _sessionManager = sessionManager;
            _navigationManager = navigationManager;

            HideCommand = new Command(async () =>
            {
                await _navigationManager.Navigation.PopAsync();
            });

            SelectAllShowCommand = new Command(() =>
            {
                // Passing null clears the session's current group instead of choosing one; the pop
                // that follows is not awaited.
                SetCurrentVenueGroup(null);
                _navigationManager.Navigation.PopAsync();
            });
        }

        protected override async Task InitViewModel()
        {
            var venueDataGroups = await _venueDataGroupService.GetDbVenueDataGroups();
            VenueDataGroups = venueDataGroups
                .Select(z => new VenueDataGroupViewModel { VenueDataGroup = z, Selected = _sessionManager.CurrentVenueDataGroup?.Id == z.Id })
                .ToList();
            // Set to true when no wrapped group is selected, including when the session has no
            // current group.
            IsAnyEventSelected = !_venueDataGroups.Exists(venueDataGroup => venueDataGroup.Selected);
        }
        protected override async Task AfterInitViewModel()
        {
            // The sync runs only after initialisation, so the list is built from local data
            // whether or not a connection exists.
            if (CrossConnectivity.Current.IsConnected)
            {
                await _offlineSyncManager.SyncEntities(_venueDataGroupService);
            }
        }

        public void SetCurrentVenueGroup(VenueDataGroupDTO venueDataGroup)
        {
            _sessionManager.SetCurrentVenueDataGroup(venueDataGroup);
        }
        public List<VenueDataGroupViewModel> VenueDataGroups
        {
            get { return _venueDataGroups; }
            // Assigning a new list is what notifies bindings; changing items inside the existing
            // list raises nothing.
            set { _venueDataGroups = value; OnPropertyChanged(nameof(VenueDataGroups)); }
        }

        public bool IsAnyEventSelected
        {
            get { return _isAnyEventSelected; }
            set { _isAnyEventSelected = value; OnPropertyChanged(nameof(IsAnyEventSelected)); }
        }
        
    }
}
