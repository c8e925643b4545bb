/*
 * Supplies the theatre list for a programme filter page. InitViewModel builds the list with a
 * leading select-all entry followed by theatres from the seminar theatre service, then raises one
 * change notification; the hide command pops the current page.
 */
#region

using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Seminar;
using RenreLia.Resources;
using Xamarin.Forms;

#endregion

namespace RenreLia.ViewModel.Programme
{
    public class SearchByTheatreViewModel : BaseViewModel
    {
        private readonly ISeminarTheatreService _seminarTheatreService;
        private ObservableCollection<SeminarTheatreDTO> _seminarTheatres;

        public ObservableCollection<SeminarTheatreDTO> SeminarTheatres
        {
            get => _seminarTheatres;
            set
            {
                _seminarTheatres = value;
                OnPropertyChanged(nameof(SeminarTheatres));
            }
        }

        public ICommand HideFilterCommand { get; }

        public SearchByTheatreViewModel(IConfigurationService configurationService, ISessionManager sessionManager,
            INavigationManager navigationManager, ISeminarTheatreService seminarTheatreService) : base(configurationService,
            sessionManager, false, true)
        {
            _seminarTheatreService = seminarTheatreService;
            // The pop is not awaited, so the command returns before navigation finishes.
            HideFilterCommand = new Command(() => { navigationManager.Navigation.PopAsync(); });
        }

        protected override async Task InitViewModel()
        {
            // Filled through the backing field, so bound views see the new collection only once,
            // at the final notification, with every item already in.
            _seminarTheatres = new ObservableCollection<SeminarTheatreDTO>();
            // A name-only select-all entry always stays first, ahead of the loaded theatres.
            _seminarTheatres.Add(new SeminarTheatreDTO {Name = AppResource.Global_SelectAll});
            var theatres = await _seminarTheatreService.GetDbTheatres();
            foreach (var theatreDTO in theatres) _seminarTheatres.Add(theatreDTO);
            OnPropertyChanged(nameof(SeminarTheatres));
        }
    }
}
