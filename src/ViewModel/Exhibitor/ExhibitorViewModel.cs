/*
 * Builds the exhibitor list as groups keyed by the first letter or digit of each name, filtered by
 * meetup targeting, favourites, search text and a selection id. In meetup mode, initialisation may
 * redirect to a no-connection or not-available page instead. Otherwise it loads the list from the
 * exhibitor service and reads the sponsor-highlighting setting; afterwards, when online, it syncs
 * exhibitors and records a tracking event. Each load replaces the shared cancellation token
 * source, so an older load that finishes late leaves the collection alone. The search and
 * favourites toggles re-run the same load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Infrastructure.CustomPages;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Configuration;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.Meetup;
using RenreLia.Model.Tracking;
using RenreLia.Resources;
using RenreLia.Views.Popups;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Exhibitor {

  public class ExhibitorViewModel: BaseViewModel {

    private readonly IExhibitorService _exhibitorService;
    private readonly IOfflineSyncManager _offlineSyncManager;
    private readonly ITrackingService _trackingService;
    private readonly IConfigurationService _configurationService;
    private readonly IMeetupService _meetupService;
    /// <summary>
    /// Replaced on every LoadAndFilter call; cancelling the previous source marks any earlier load
    /// still awaiting the database as stale.
    /// </summary>
    private CancellationTokenSource _tokenSource;
    private bool _searchVisible;
    private string _searchText;
    private bool _meetupExhibitors;
    private TargetedMeetupResult _targetedMeetupResult;
    private INavigationManager _navigationManager;
    private bool _onlyFavouriteExhibitorsVisible;

    public ICommand SearchCommand { get; set; }
    public ICommand ToggleSearchCommand { get;}
    public ICommand OnlyFavouriteExhibitorsCommand { get; }
    /// <summary>
    /// When set, only exhibitors whose Selections contain this value are listed; null applies no
    /// selection filter.
    /// </summary>
    public int? ExhibitorSelection { get; set; }

    public ExhibitorViewModel(IExhibitorService exhibitorService, IOfflineSyncManager offlineSyncManager, IConfigurationService configurationService, ITrackingService trackingService, ISessionManager sessionManager, IMeetupService meetupService, INavigationManager navigationManager) : base(configurationService, sessionManager, true, true) {
      _exhibitorService = exhibitorService;
      _offlineSyncManager = offlineSyncManager;
      _trackingService = trackingService;
      _configurationService = configurationService;
      _meetupService = meetupService;
      Exhibitors = new ObservableCollection<Group<ExhibitorDTO>>();
      SearchCommand = new Command<string>(async text => await LoadAndFilter(text));
      ToggleSearchCommand = new Command(ToggleSearch);
      _tokenSource = new CancellationTokenSource();
      OnlyFavouriteExhibitorsCommand = new Command(OnlyFavouriteExhibitors);
      _navigationManager = navigationManager;

    }

    public bool OnlyFavouriteExhibitorsVisible {
      get => _onlyFavouriteExhibitorsVisible;
      // Each assignment reloads at once, keeping the search text only while search is visible; the
      // reload is not awaited, so the setter returns before the list changes.
      set {
        _onlyFavouriteExhibitorsVisible = value;
        OnPropertyChanged("OnlyFavouriteExhibitorsVisible");
        if (SearchVisible) {
          LoadAndFilter(SearchText);
          return;
        }
        LoadAndFilter(null);
      }
    }

    public void OnlyFavouriteExhibitors() {
      OnlyFavouriteExhibitorsVisible = !OnlyFavouriteExhibitorsVisible;
    }

    public ObservableCollection<Group<ExhibitorDTO>> Exhibitors { get; set; }

    /// <summary>
    /// Offline meetup mode shows the no-connection page, which replaces this page in the navigation
    /// stack. The sponsor setting is read only when a list was loaded.
    /// </summary>
    protected override async Task InitViewModel() {
      if (MeetupExhibitors && !CrossConnectivity.Current.IsConnected) {
        await _navigationManager.Navigation.PushAsync(new NoWifiPage());
        _navigationManager.RemovePreviousPageFromNavigationStack();
        return;
      }
      else if (MeetupExhibitors) {
        // Must be set before LoadAndFilter, which reads its Type whenever MeetupExhibitors is
        // true.
        _targetedMeetupResult = await _meetupService.GetEventCompaniesForTargetedMeetup();
        // An empty company list blocks the page unless the badge type is Global.
        if (!_targetedMeetupResult.EventCompanyIds.Any() &&
            _targetedMeetupResult.Type != EMeetingBadgeTypeType.Global) {
          await _navigationManager.Navigation.PushAsync(new FunctionalityNotAvailablePage(AppResource.Meetup_FunctionalityNotAvailable, "Meet the buyer"));
          _navigationManager.RemovePreviousPageFromNavigationStack();
          return;
        }
        else {
          await LoadAndFilter();
        }
      }
      else {
        await LoadAndFilter();
      }

      await CheckEnableHighlightingSponsors();
    }

    protected override async Task AfterInitViewModel() {

      if (CrossConnectivity.Current.IsConnected) {
        await _offlineSyncManager.SyncEntities(_exhibitorService);
        await _trackingService.SaveUserActivityTracking(ETrackingTypeDTO.ExhibitorList);
      }
    }

    /// <summary>
    /// Syncs whether or not a connection is present, unlike AfterInitViewModel.
    /// </summary>
    public async Task RefreshAndLoad(string searchText = null) {
      await _offlineSyncManager.SyncEntities(_exhibitorService);
      await LoadAndFilter(searchText);
    }

    public async Task LoadAndFilter(string searchText = null) {
      _tokenSource?.Cancel();
      _tokenSource = new CancellationTokenSource();
      var cancellationToken = _tokenSource.Token;

      var dbExhibitors = await _exhibitorService.GetDbExhibitors();
      IEnumerable<ExhibitorDTO> data = dbExhibitors;

      // Only the ExhibitorSpecific type narrows to the fetched company ids; any other type keeps
      // every exhibitor.
      if (MeetupExhibitors && _targetedMeetupResult.Type == EMeetingBadgeTypeType.ExhibitorSpecific) {
        data = data.Where(z => _targetedMeetupResult.EventCompanyIds.Contains(z.Id));
      }
      // Favourites are ignored in meetup mode, matching ShowFavouriteExhibitorsFilter.
      if (!MeetupExhibitors && OnlyFavouriteExhibitorsVisible) {
        data = data.Where(exhibitor => exhibitor.Profile.IsFavourite);
      }
      if (!string.IsNullOrEmpty(searchText)) {
        // Case-insensitive substring match: "ac" matches "Acme" and "Pacific".
        data = data.Where(x => x.Name.ToLower().Contains(searchText.ToLower()));
      }
      if (ExhibitorSelection.HasValue) {
        data = data.Where(exhibitor => exhibitor.Selections.Contains(ExhibitorSelection.Value));
      }

      // Materialised so the filters run once before grouping.
      data = data.ToList();
      // Key is the first letter or digit of the upper-cased name, so "3M" goes under '3' and
      // "(acme)" under 'A'; a name with neither gets the default char, which sorts before digits
      // and letters.
      var groupedExhibitors = data.GroupBy(z => z.Name.ToUpper().ToCharArray().Where(w => Char.IsLetterOrDigit(w)).FirstOrDefault()).ToList().OrderBy(z => z.Key);

      // Checked after the awaits: if a newer call replaced the token source meanwhile, this result
      // is dropped.
      if (cancellationToken.IsCancellationRequested)
        return;

      // Rebuilt in place so bound views receive clear and add notifications on the same
      // collection.
      Exhibitors.Clear();
      foreach (var item in groupedExhibitors) {
        var grp = new Group<ExhibitorDTO>(item.Key);
        foreach (var exh in item) {
          grp.Add(exh);
        }
        Exhibitors.Add(grp);
      }
    }

    public async void ToggleSearch() {
      // Closing the search reloads without a name filter but keeps SearchText, so reopening
      // restores it.
      SearchVisible = !SearchVisible;
      if (SearchVisible) {
        await LoadAndFilter(SearchText);
      }
      else {
        await LoadAndFilter();
      }
    }

    public bool SearchVisible {
      get => _searchVisible;
      set {
        _searchVisible = value;
        OnPropertyChanged("SearchVisible");
      }
    }

    public string SearchText {
      get => _searchText;
      set {
        _searchText = value;
        OnPropertyChanged("SearchText");
      }
    }

    public bool MeetupExhibitors {
      get => _meetupExhibitors;
      set {
        _meetupExhibitors = value;
        OnPropertyChanged("MeetupExhibitors");
        // ShowFavouriteExhibitorsFilter is derived from this flag, so its change is raised here as
        // well.
        OnPropertyChanged("ShowFavouriteExhibitorsFilter");
      }
    }

    public bool ShowFavouriteExhibitorsFilter => !_meetupExhibitors;

    public bool EnableHighlightingSponsors { get; set; }

    public async Task CheckEnableHighlightingSponsors() {
      // A missing setting counts as false; the notification is raised by hand because the property
      // has a plain setter.
      EnableHighlightingSponsors = (await _configurationService.GetLocalSettingValue<bool?>(ESettingType.EnableHighlightingSponsors)).GetValueOrDefault();
      OnPropertyChanged("EnableHighlightingSponsors");
    }

    public async Task<bool> IsFilterByProductEnabled() {
      var filterByProductParam = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.EnableFilterByProduct);

      // A missing setting counts as false.
      return filterByProductParam.GetValueOrDefault();
    }

  }

}
