/*
 * Shows the visible speakers from the local store, grouped by the first letter or digit of each
 * surname and optionally filtered by a search text. Setting SearchText, the search command,
 * toggling search and RefreshAndLoad all go through LoadAndFilter, which rebuilds Speakers. After
 * initialization, a sync with the remote runs when the device is online, followed by activity
 * tracking. A shared cancellation token source lets a newer load stop an older one that is still
 * awaiting from writing its results.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Speaker;
using RenreLia.Model.Tracking;
using RenreLia.Resources;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Speaker
{
    public class SpeakerViewModel : BaseViewModel
    {
        private readonly ISpeakerService _speakerService;
        private readonly IOfflineSyncManager _offlineSyncManager;
        private readonly ITrackingService _trackingService;
        /// <summary>
        /// Replaced on every LoadAndFilter call, so only the most recent call's token stays
        /// uncancelled.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        public ICommand SearchCommand { get; set; }
        public ObservableCollection<Group<SpeakerDTO>> Speakers { get; set; }
        private string _searchText;

        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                _searchText = value;
                // The returned task is not awaited, so the reload finishes after the setter has
                // returned and raised its notification.
                LoadAndFilter(value);

                OnPropertyChanged("SearchText");
            }
        }

        public ICommand ToggleSearchCommand { get; }
        

        public SpeakerViewModel(ISpeakerService speakerService,
                                    IOfflineSyncManager offlineSyncManager,
                                   IConfigurationService configurationService,
                                   ITrackingService trackingService,
                                   ISessionManager sessionManager) : base(configurationService, sessionManager, true, true)
        {
            this._speakerService = speakerService;
            this._offlineSyncManager = offlineSyncManager;
            this._trackingService = trackingService;
            Speakers = new ObservableCollection<Group<SpeakerDTO>>();
            SearchCommand = new Command<string>(async text => await LoadAndFilter(text));

            ToggleSearchCommand = new Command(ToggleSearch);

            _tokenSource = new CancellationTokenSource();
        }

        protected override async Task InitViewModel()
        {
            await this.LoadAndFilter();
        }

        protected override async Task AfterInitViewModel()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                await _offlineSyncManager.SyncEntities(_speakerService);
            }

            await this._trackingService.SaveUserActivityTracking(ETrackingTypeDTO.SpeakerList);
        }

        public async void ToggleSearch()
        {
            this.SearchVisible = !this.SearchVisible;

            // Hiding search reloads without a filter but keeps SearchText, so showing search again
            // reapplies the last text.
            if (this.SearchVisible)
                await this.LoadAndFilter(this.SearchText);
            else
                await this.LoadAndFilter();
        }
        

        private bool _searchVisible;

        public bool SearchVisible
        {
            get
            {
                return _searchVisible;
            }

            set
            {
                _searchVisible = value;
                OnPropertyChanged("SearchVisible");
            }
        }

        public async Task RefreshAndLoad(string searchText = null)
        {
            
            if (CrossConnectivity.Current.IsConnected)
            {
                await _offlineSyncManager.SyncEntities(_speakerService);
            }
            
            await this.LoadAndFilter(searchText);
        }

        public async Task LoadAndFilter(string searchText = null)
        {
            // Cancelling the previous token means a slower earlier call, once its await completes,
            // returns before touching Speakers.
            _tokenSource?.Cancel();
            _tokenSource = new CancellationTokenSource();
            var tk = _tokenSource.Token;

            var speakers = (await _speakerService.GetDbSpeakers()).FindAll(speaker => speaker.IsVisible);

            if (!string.IsNullOrEmpty(searchText))
            {
                // Matching ignores case on both sides, so "ann" matches the surname "Hanna".
                speakers = speakers.Where(x => x.Surname.ToLower().Contains(searchText.ToLower()) || x.Forename.ToLower().Contains(searchText.ToLower())).ToList();
            }

            // The key is the first letter or digit of the uppercased surname; for example, "'t
            // Hooft" goes under 'T'. A surname with no such character gets '\0', which sorts ahead
            // of every other key.
            var groupedRecords =
                from speaker in speakers
                let initial = speaker.Surname.ToUpper().ToCharArray().Where(w => char.IsLetterOrDigit(w)).FirstOrDefault()
                group speaker by initial into initialGroup
                orderby initialGroup.Key
                select initialGroup;

            // This is checked only once, after the single await. Later calls cannot interrupt the
            // rebuild below once it starts.
            if (tk.IsCancellationRequested)
                return;

            // The collection is cleared and refilled in place, so each group added raises its own
            // change notification.
            this.Speakers.Clear();

            foreach (var record in groupedRecords)
            {
                var group = new Group<SpeakerDTO>(record.Key);

                foreach (var speaker in record)
                {
                    group.Add(speaker);
                }

                this.Speakers.Add(group);
            }
        }
    }
}
