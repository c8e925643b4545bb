/*
 * Builds the conference programme screen: it loads stored seminars, narrows them by theatre,
 * track, search text and tag, and groups what remains into one page per day. Every reload goes
 * through LoadAndFilter, whether it comes from a property setter, a command or one of the
 * SetTagsToShow and SetTracksToShow methods. Filter state sits in fields on this view model, so
 * each reload applies all the current filters together. Search pages get this view model passed
 * in, and the pages are pushed either by commands or once from InitViewModel. A cancellation
 * source lets a newer reload stop an older one from publishing its result.
 */
using System;
using System.Linq;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model.Seminar;
using RenreLia.Model.Tag;
using RenreLia.ViewModel.Program;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Connectivity;
using RenreLia.Infrastructure;
using RenreLia.Model.Configuration;
using RenreLia.Model.Tracking;
using RenreLia.Resources;
using RenreLia.ViewModel.CustomControls;
using RenreLia.Views.Program;
using Rg.Plugins.Popup.Services;

namespace RenreLia.ViewModel.Programme
{

    public class ProgramViewModel : BaseViewModel
    {
        private readonly ISeminarService _seminarService;
        private readonly ISessionManager _sessionManager;
        private readonly IOfflineSyncManager _offlineSyncManager;
        private readonly IConfigurationService _configurationService;
        private readonly ITagService _tagService;
        private readonly ITrackingService _trackingService;
        private readonly ISeminarTrackService _seminarTrackService;
        private readonly ISeminarTheatreService _seminarTheatreService;
        /// <summary>
        /// Holds the source of the most recent LoadAndFilter call, so the next call can cancel it.
        /// </summary>
        private CancellationTokenSource _tokenSource;
        /// <summary>
        /// Tag ids a seminar must share at least one of. A null or empty list means no tag filter.
        /// </summary>
        private List<int> _tagsToShow;
        private SeminarTheatreDTO _seminarTheatre;
        private List<SeminarTrackDTO> _seminarTracksToShow;
        private readonly INavigationManager _navigationManager;
        /// <summary>
        /// Makes InitViewModel push the track page at most once for this instance, even if
        /// initialisation runs again.
        /// </summary>
        private bool _hasSeminarTrackBeenSet;

        public ObservableCollection<DaySeminarsViewModel> DaySeminars { get; set; }


        public ProgramViewModel(ISeminarService seminarService, ISessionManager sessionManager, IOfflineSyncManager offlineSyncManager, IConfigurationService configurationService, ITrackingService trackingService, ITagService tagService, ISeminarTrackService seminarTrackService, INavigationManager navigationManager, ISeminarTheatreService seminarTheatreService)
            : base(configurationService, sessionManager, true, true)
        {
            _seminarService = seminarService;
            _sessionManager = sessionManager;
            _offlineSyncManager = offlineSyncManager;
            _configurationService = configurationService;
            _tagService = tagService;
            _seminarTrackService = seminarTrackService;
            _trackingService = trackingService;
            _navigationManager = navigationManager;
            _seminarTheatreService = seminarTheatreService;

            DaySeminars = new ObservableCollection<DaySeminarsViewModel>();


            OpenProceedingsCommand = new Command(OpenProceedings);

            ToggleSearchCommand = new Command(ToggleSearch);

            // The text comes from the command parameter, not from SearchText, and the search bar's
            // visibility is not checked.
            SearchCommand = new Command<string>(async (text) => await LoadAndFilter(text));    

            ToggleSearchByTagCommand = new Command(ToggleSearchByTag);
            
            // Both search pages receive this view model rather than a copy of the filter values.
            ToggleSearchByTrackCommand = new Command(() => _navigationManager.Navigation.PushAsync(new SearchByTrackPage(this)));

            ToggleSearchByTheatreCommand = new Command(() => _navigationManager.Navigation.PushAsync(new SearchByTheatrePage(this)));
        }

        public async void SetTagsToShow(List<TagDTO> tags)
        {
            // Only the ids are kept. An empty tag list therefore clears the tag filter on the next
            // reload.
            _tagsToShow = tags.Select(z => z.Id).ToList();

            // Like the theatre and track filters, the search text still applies while its bar is shown.
            await LoadAndFilter(SearchVisible ? SearchText : null);
        }

        public Command<string> SearchCommand { get; set; }


        public ICommand ToggleSearchByTagCommand { get; }


        public ICommand ToggleSearchByTrackCommand { get; }

        public ICommand ToggleSearchByTheatreCommand { get; }

        public bool EnableSeminarTheatre { get; set; }

        public bool EnableFilterByTrackOnOpenProgrammePage { get; set; }


        public SeminarTheatreDTO SeminarTheatre
        {
            get => _seminarTheatre;
            set
            {
                _seminarTheatre = value;
                OnPropertyChanged(nameof(SeminarTheatre));

                // The search text is reapplied only while the search bar is open, so a hidden
                // search never narrows the list.
                if (SearchVisible)
                {
                    _ = LoadAndFilter(SearchText);
                    return;
                }

                _ = LoadAndFilter();
            }
        }

        public List<SeminarTrackDTO> SeminarTracks
        {
            get => _seminarTracksToShow;
            set
            {
                // Unlike SetTracksToShow, this setter raises a change notification and keeps the
                // search text while the bar is visible.
                _seminarTracksToShow = value;
                OnPropertyChanged("SeminarTracks");

                if (SearchVisible)
                {
                    _ = LoadAndFilter(SearchText);
                    return;
                }

                _ = LoadAndFilter();
            }
        }


        protected override async Task InitViewModel()
        {
            // The settings are read first because the flag checked below depends on them.
            await CheckEnableFilterByTrackOnOpenProgrammePageSetting();
            await CheckEnableHighlightingSponsoredSessions();

            if (EnableFilterByTrackOnOpenProgrammePage && !_hasSeminarTrackBeenSet)
            {
                _hasSeminarTrackBeenSet = true;
                await _navigationManager.Navigation.PushAsync(new SearchByTrackPage(this));
            }

            // This assignment also raises the change for OpenProceedingsVisible.
            ProceedingsUrl = await _configurationService.GetLocalSettingValue(ESettingType.ProceedingsUrl);
            SponsorBannerViewModel = Infrastructure.ViewModelLocator.ViewModelLocator.SponsorBannerViewModel;

            await LoadAndFilter();
            AfterInit = true;
            OnPropertyChanged(nameof(AfterInit));

            // The empty view is decided once, from the first load. Null means the list is shown.
            EmptyView = DaySeminars.Any()
                ? null
                : Application.Current.Resources["EmptyCollectionInfoView"] as ContentView;
        }

        protected override async Task AfterInitViewModel()
        {
            // Syncing and tracking happen only when the device is online. IsInitialized is set
            // before the syncs run, so it is true even if a sync fails.
            if (CrossConnectivity.Current.IsConnected)
            {
                IsInitialized = true;
                await _offlineSyncManager.SyncEntities(_seminarService);
                await _offlineSyncManager.SyncEntities(_seminarTrackService);
                await _offlineSyncManager.SyncEntities(_seminarTheatreService);
                await _trackingService.SaveUserActivityTracking(ETrackingTypeDTO.SeminarList);
            }
        }

        public async Task CheckEnableSeminarTheatreSetting()
        {
            var setting = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.EnableSeminarTheatre);
            // A missing setting counts as disabled.
            EnableSeminarTheatre = setting ?? false;
            OnPropertyChanged(nameof(EnableSeminarTheatre));
        }

        public async Task CheckEnableFilterByTrackOnOpenProgrammePageSetting()
        {
            var setting = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.EnableFilterByTrackOnOpenProgrammePage);
            EnableFilterByTrackOnOpenProgrammePage = setting ?? false;
            OnPropertyChanged(nameof(EnableFilterByTrackOnOpenProgrammePage));
        }


        /// <summary>
        /// Filters apply in order: theatre, track, text, then tag. Each filter is skipped when its
        /// value is unset.
        /// </summary>
        private async Task LoadAndFilter(string searchText = null)
        {
            var tokenSource = new CancellationTokenSource();
            // If an earlier call is still awaiting the database, cancelling its token makes it
            // return without replacing DaySeminars.
            if (_tokenSource != null) 
            {
                _tokenSource.Cancel();
            }
            _tokenSource = tokenSource;
            var token = tokenSource.Token;
            
            var seminars = await _seminarService.GetDbSeminars();

            // A null theatre or one with an empty id means all theatres.
            if (SeminarTheatre != null && SeminarTheatre.Id != Guid.Empty)
            {
                seminars = seminars.FindAll(seminar => seminar.TheatreId == SeminarTheatre.Id);
            }

            if (SeminarTracks != null && SeminarTracks.Any())
            {
                // Tracks with an empty id are ignored. For example, tracks [Empty] keep all
                // seminars, while tracks [A, Empty] keep only seminars on track A.
                var nonEmptyTrackIds = SeminarTracks
                    .Where(t => t.Id != Guid.Empty)
                    .Select(t => t.Id)
                    .ToList();

                seminars = seminars.FindAll(seminar =>
                    !nonEmptyTrackIds.Any() || nonEmptyTrackIds.Contains(seminar.TrackId));
            }

            if (!string.IsNullOrEmpty(searchText))
            {
                // The match is a case-insensitive substring, so "keyn" matches "Keynote".
                seminars = seminars.Where(s => s.Name.ToLower().Contains(searchText.ToLower())).ToList();
            }

            if (_tagsToShow != null && _tagsToShow.Any())
            {
                // A seminar stays when any of its tag ids is in the selected set. For example,
                // selected {1, 4} keeps a seminar tagged {4, 7}.
                seminars = seminars.Where(z => _tagsToShow.Intersect(z.Tags.Select(a => a.TagId).ToList()).Any()).ToList();
            }

            // Seminars are grouped by calendar date of their start, and the days are sorted from
            // earliest to latest.
            var daySeminars = seminars.GroupBy(z => z.StartDate.Date).OrderBy(z => z.Key).ToList();

            // This is checked after all the filtering, so a superseded call still does its work
            // but publishes nothing.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // A fresh collection replaces the old one, and the notification at the end tells
            // bindings to pick up the new instance.
            DaySeminars = new ObservableCollection<DaySeminarsViewModel>();
            foreach (var day in daySeminars)
            {
                // The event date counts as day 1. If the event date is 10 May, seminars on 12 May
                // give 2 days + 1 = "Day 3". The cast truncates any fractional day.
                var dayNumber = (int)((day.Key.Date - _sessionManager.Event.Date).TotalDays) + 1;
                DaySeminars.Add(new DaySeminarsViewModel()
                {
                    DayWithDate = $"{AppResource.Seminar_Day} {dayNumber}: {day.Key:dddd, dd MMMM yyyy}",
                    // The arrows follow the page's place among the days shown: DaySeminars.Count
                    // is this page's index until it is added.
                    IsNextVisible = DaySeminars.Count < daySeminars.Count - 1,
                    IsPreviousVisible = DaySeminars.Count > 0,
                    Seminars = new ObservableCollection<SeminarDTO>(day.OrderBy(seminar => seminar.StartDate))
                });
            }
            OnPropertyChanged(nameof(DaySeminars));
        }

        private SponsorBannerViewModel _sponsorBannerViewModel;
        public SponsorBannerViewModel SponsorBannerViewModel
        {
            get => _sponsorBannerViewModel;
            set
            {
                _sponsorBannerViewModel = value;
                OnPropertyChanged(nameof(SponsorBannerViewModel));
            }
        }

        private void OpenProceedings()
        {
            // The Uri constructor throws if ProceedingsUrl is null, relative or malformed.
            Device.OpenUri(new System.Uri(ProceedingsUrl));
        }


        private bool _searchVisible;
        private string _searchText;
        private string _proceedingsUrl;
        private ContentView _emptyView;

        /// <summary>
        /// This property is private and notifies only the visibility flag that is derived from it.
        /// </summary>
        private string ProceedingsUrl
        {
            get => _proceedingsUrl;
            set
            {
                _proceedingsUrl = value;
                OnPropertyChanged(nameof(OpenProceedingsVisible));
            }
        }
        /// <summary>
        /// The proceedings command counts as available only when a non-blank URL was loaded.
        /// </summary>
        public bool OpenProceedingsVisible => !string.IsNullOrWhiteSpace(ProceedingsUrl);

        public ICommand OpenProceedingsCommand { get; set; }

        public ICommand ToggleSearchCommand { get; }

        public async void ToggleSearch()
        {
            // Hiding the bar keeps SearchText but reloads without it. Showing the bar again
            // reapplies the same text.
            SearchVisible = !SearchVisible;

            if (SearchVisible)
                await LoadAndFilter(SearchText);
            else
                await LoadAndFilter();
        }

        public async void ToggleSearchByTag()
        {
            // The tag page opens as a popup, while the track and theatre pages are pushed onto the
            // navigation stack.
            await PopupNavigation.PushAsync(new SearchByTagPage(this), true);
        }

        public bool SearchVisible
        {
            get => _searchVisible;
            set
            {
                _searchVisible = value;
                OnPropertyChanged(nameof(SearchVisible));
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                // Every change reloads with the new text, even while the bar is hidden. The reload
                // is not awaited, so the notification below is raised before filtering finishes.
                LoadAndFilter(value);
                OnPropertyChanged(nameof(SearchText));
            }
        }

        public bool AfterInit { get; set; }

        public bool EnableHighlightingSponsoredSessions { get; set; }

        public async Task CheckEnableHighlightingSponsoredSessions()
        {
            var setting = await _configurationService.GetLocalSettingValue<bool?>(ESettingType.EnableHighlightingSponsoredSessions);
            // Only an explicit true enables highlighting. Both null and false disable it.
            EnableHighlightingSponsoredSessions = setting is true;
            OnPropertyChanged(nameof(EnableHighlightingSponsoredSessions));

        }

        public async void SetTracksToShow(List<SeminarTrackDTO> seminarTracks)
        {
            // This writes the backing field directly, so it raises no SeminarTracks notification.
            // The reload also ignores any search text.
            _seminarTracksToShow = seminarTracks;

            await LoadAndFilter();
        }

        /// <summary>
        /// The template is shown when the first load produced no days.
        /// </summary>
        public ContentView EmptyView
        {
            get => _emptyView;
            set
            {
                _emptyView = value;
                OnPropertyChanged(nameof(EmptyView));
            }
        }
    }
}
