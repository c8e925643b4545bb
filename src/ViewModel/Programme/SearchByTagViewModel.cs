/*
 * Lists the tags stored in the local database so the user can tick some, then hands the ticked
 * ones to a program view model and closes the popup. InitViewModel fills Tags, and
 * AfterInitViewModel syncs tags and logs a search-by-tag activity, but only while the device is
 * online. The caller must assign ProgrammeViewModel before Submit runs, because Submit passes the
 * selection straight to it. Cancel closes the popup without passing anything on.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model.Seminar;
using RenreLia.Model.Tracking;
using RenreLia.Resources;
using RenreLia.Views.Program;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Programme
{
    public class SearchByTagViewModel : BaseViewModel
    {
        #region Attributes

        private readonly ITagService _tagService;
        private readonly IOfflineSyncManager _offlineSyncManager;
        private readonly ITrackingService _trackingService;

        private ProgramViewModel _programViewModel;

        private ObservableCollection<Model.Tag.TagDTO> _seminarTags;

        #endregion //Attributes

        #region Constructors

        public SearchByTagViewModel(ITagService tagService,
                                    IConfigurationService configurationService,
                                    IOfflineSyncManager offlineSyncManager,
                                    ITrackingService trackingService,
                                    ISessionManager sessionManager) : base(configurationService, sessionManager, false, true)
        {
            _tagService = tagService;
            _offlineSyncManager = offlineSyncManager;
            _trackingService = trackingService;
            // Tags starts as an empty collection, so bindings have a list to show before
            // InitViewModel replaces it.
            Tags = new ObservableCollection<Model.Tag.TagDTO>();

            CancelCommand = new Command(Cancel);
            SubmitCommand = new Command(Submit);
        }

        #endregion //Constructors

        #region Commands

        public ICommand CancelCommand { get; }
        public ICommand SubmitCommand { get; }

        #endregion //Commands

        #region Properties

        public ObservableCollection<Model.Tag.TagDTO> Tags
        {
            get { return _seminarTags; }
            set
            {
                _seminarTags = value;
                OnPropertyChanged(nameof(Tags));
            }
        }

        public ProgramViewModel ProgrammeViewModel
        {
            get { return _programViewModel; }
            set
            {
                _programViewModel = value;
                OnPropertyChanged(nameof(ProgrammeViewModel));
            }
        }

        #endregion Properties

        #region Methods

        protected override async Task InitViewModel()
        {
            _seminarTags = new ObservableCollection<Model.Tag.TagDTO>();
            var tags = await _tagService.GetDbTags();
            foreach (var tag in tags)
                _seminarTags.Add(tag);
            OnPropertyChanged(nameof(Tags));
        }

        protected override async Task AfterInitViewModel()
        {
            // Offline, both the sync and the tracking call are skipped and IsInitialized is left
            // unchanged.
            if (CrossConnectivity.Current.IsConnected)
            {
                IsInitialized = true;
                // The sync is awaited before the tracking call, so the activity is recorded only
                // after the sync completes.
                await _offlineSyncManager.SyncEntities(_tagService);
                await _trackingService.SaveUserActivityTracking(ETrackingTypeDTO.SearchByTag);
            }
        }

        #endregion //Methods

        #region EventHandlers

        private async void Submit(object page)
        {
            // The using block disposes the indicator after the selection is applied and the popup
            // is removed, so the indicator covers both steps.
            using (var indicator = new CustomActivityIndicator(AppResource.Global_Saving))
            {
                await indicator.Show();

                // Only tags with Selected equal to true are passed, in the order they were loaded.
                // If nothing is ticked, an empty list is passed.
                _programViewModel.SetTagsToShow(_seminarTags.Where(z => z.Selected == true).ToList());

                // The page comes from the command parameter. If it is not a SearchByTagPage, the
                // tags are still applied but the popup stays open.
                var tagPage = page as SearchByTagPage;
                if (tagPage != null)
                    await PopupNavigation.RemovePageAsync(tagPage);
            }
        }

        private async void Cancel(object page)
        {
            // Cancel does not reset the Selected flags, so any ticks made remain on the TagDTO
            // objects held in Tags.
            var tagPage = page as SearchByTagPage;
            if (tagPage != null)
                await PopupNavigation.RemovePageAsync(tagPage);
        }

        #endregion //EventHandlers

    }
}
