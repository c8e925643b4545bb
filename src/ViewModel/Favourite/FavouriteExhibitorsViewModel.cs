/*
 * Loads the user's favourite exhibitors from the exhibitor service, sorts them by name and exposes
 * them as a bindable collection. A command pushes a details page for the chosen exhibitor. Each
 * load or refresh builds a new collection and assigns it through the property setter, which raises
 * the change notification so the view rebinds.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model.Exhibitor;
using RenreLia.ViewModel.Exhibitor;
using RenreLia.Views.Exhibitor;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Favourite
{
    public class FavouriteExhibitorsViewModel : BaseViewModel
    {
        readonly IExhibitorService _exhibitorService;
        readonly INavigationManager _navigationManager;
        private ObservableCollection<ExhibitorDTO> _exhibitors;


        public FavouriteExhibitorsViewModel(IConfigurationService configurationService,
            IExhibitorService exhibitorService,
            INavigationManager navigationManager,
            ISessionManager sessionManager) : base(configurationService, sessionManager, true, true)
        {
            _exhibitorService = exhibitorService;
            _navigationManager = navigationManager;
            // The command is typed, so the bound command parameter (the selected exhibitor) is
            // passed straight to OpenExhibitor.
            OpenExhibitorCommand = new Command<ExhibitorDTO>(OpenExhibitor);

        }

        /// <summary>
        /// This is async void because Command takes a void callback, so nothing waits for the
        /// navigation push to finish.
        /// </summary>
        private async void OpenExhibitor(ExhibitorDTO exhibitor)
        {
            await _navigationManager.Navigation.PushAsync(new ExhibitorDetailsPage(exhibitor, true));
        }

        protected override async Task InitViewModel()
        {

            var exhibitorsList = await _exhibitorService.GetFavouriteExhibitors();


            // OrderBy uses the default string comparer, which is culture-aware, so "alpha" sorts
            // before "Beta" despite case.
            var sortedList = exhibitorsList.OrderBy(ex => ex.Name).ToList();
            // The collection is replaced rather than cleared, so the setter's notification is what
            // updates the bound list.
            Exhibitors = new ObservableCollection<ExhibitorDTO>(sortedList);
        }

        public ObservableCollection<ExhibitorDTO> Exhibitors
        {
            get
            {
                return _exhibitors;
            }
            set
            {
                _exhibitors = value;
                OnPropertyChanged(nameof(Exhibitors));
            }
        }

        public ICommand OpenExhibitorCommand { get; }

        public override async Task OnRefreshRequest()
        {
            // A refresh simply repeats the full load and sort.
            await InitViewModel();
        }

    }

}
