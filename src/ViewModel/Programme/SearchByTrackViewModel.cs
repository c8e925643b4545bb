/*
 * Builds the list of seminar tracks read from the local database and shows a select-all entry at
 * the top. HideFilterCommand pops the current page from the navigation stack supplied by the
 * navigation manager.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model.Seminar;
using RenreLia.Resources;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Programme
{
    public class SearchByTrackViewModel : BaseViewModel
    {
        #region Attributes

        private readonly ISeminarTrackService _seminarTrackService;

        private ObservableCollection<SeminarTrackDTO> _seminarTracks;

        #endregion //Attributes

        #region Constructors

        public SearchByTrackViewModel(ISeminarTrackService seminarTrackService, 
                                        IConfigurationService configurationService, 
                                        ISessionManager sessionManager, 
                                        INavigationManager navigationManager) : base(configurationService, sessionManager, false, false)
        {
            _seminarTrackService = seminarTrackService;
            // The task returned by PopAsync is not awaited, so the command returns before the page
            // has left the stack.
            HideFilterCommand = new Command(() => { navigationManager.Navigation.PopAsync();});
        }

        #endregion //Constructors

        #region Commands

        public ICommand HideFilterCommand { get; }

        #endregion //Commands

        #region Properties

        public ObservableCollection<SeminarTrackDTO> SeminarTracks
        {
            get { return _seminarTracks; }
            set
            {
                _seminarTracks = value;
                OnPropertyChanged(nameof(SeminarTracks));
            }
        }

        #endregion

        #region Methods

        protected override async Task InitViewModel()
        {
            _seminarTracks = new ObservableCollection<SeminarTrackDTO>();
            // Index 0 is always this extra entry, which sets only Name to the localized select-all
            // text. Real tracks follow from index 1, in the order GetDbTracks returns them.
            _seminarTracks.Add(new SeminarTrackDTO { Name = AppResource.Global_SelectAll });
            var tracks = await _seminarTrackService.GetDbTracks();
            foreach (var track in tracks)
                _seminarTracks.Add(track);
            // The notification fires once, after the select-all entry and every track have been
            // added.
            OnPropertyChanged(nameof(SeminarTracks));
        }

        #endregion //Methods
    }
}
