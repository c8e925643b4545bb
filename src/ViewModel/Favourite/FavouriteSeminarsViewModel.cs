/*
 * Loads the user's favourite seminars, groups them by the calendar day of their start time, and
 * exposes the groups as a bindable collection for a grouped list. Each group is itself an
 * observable collection of seminars that carries its day and a formatted header string. The outer
 * collection is created once in the constructor and is cleared and refilled on every load or
 * refresh, so the bound view keeps the same instance. A command pushes a details page for the
 * chosen seminar.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model.Seminar;
using RenreLia.Views.Program;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Favourite
{
    public class FavouriteSeminarsGroupedByDay : ObservableCollection<SeminarDTO>
    {
        public DateTime Day { get; set; }
        /// <summary>
        /// This is filled in by InitViewModel after the seminars are added, not by the constructor.
        /// </summary>
        public string SeminarFullDate { get; set; }

        public FavouriteSeminarsGroupedByDay(DateTime day)
        {
            Day = day;
        }
    }

    public class FavouriteSeminarsViewModel : BaseViewModel
    {
        private readonly ISeminarService _seminarService;
        private readonly INavigationManager _navigationManager;
        private readonly ISessionManager _sessionManager;

        private ObservableCollection<FavouriteSeminarsGroupedByDay> _seminarsGroupedByDay;
        private string _seminarsDate;

        public FavouriteSeminarsViewModel(IConfigurationService configurationService,
            ISeminarService seminarService,
            INavigationManager navigationManager,
            ISessionManager sessionManager) : base(configurationService, sessionManager, true, true)
        {
            _seminarService = seminarService;
            _navigationManager = navigationManager;
            _sessionManager = sessionManager;

            OpenSeminarCommand = new Command<SeminarDTO>(OpenSeminar);
            // This instance is created once so that InitViewModel can clear and refill it; the
            // setter notifies only when the whole collection is replaced.
            SeminarsGroupedByDay = new ObservableCollection<FavouriteSeminarsGroupedByDay>();
        }

        private async void OpenSeminar(SeminarDTO seminar)
        {
            await _navigationManager.Navigation.PushAsync(new SeminarDetails(seminar, true));
        }

        protected override async Task InitViewModel()
        {
            var seminarsList = await _seminarService.GetFavouriteSeminars();
            // Sorting by the full start time before grouping keeps each day's seminars in time
            // order, since GroupBy preserves source order. For example, Monday 14:00, Tuesday
            // 10:00 and Monday 09:00 become Monday [09:00, 14:00] and Tuesday [10:00].
            var seminarsGroupedByDay = seminarsList.OrderBy(seminar => seminar.StartDate)
                .GroupBy(seminar => seminar.StartDate.Date).ToList().OrderBy(z => z.Key);

            // Clearing first stops a refresh from duplicating groups; an empty favourites list
            // leaves the collection empty.
            SeminarsGroupedByDay.Clear();
            foreach (var day in seminarsGroupedByDay)
            {
                var seminars = new FavouriteSeminarsGroupedByDay(day.Key);
                foreach (var seminar in day)
                {
                    seminars.Add(seminar);
                }

                // The header uses the current culture's day and month names, with a two-digit day.
                seminars.SeminarFullDate = seminars.Day.ToString("dddd, dd MMMM yyyy");
                // Each group is added only after it is filled, so the view receives complete
                // groups.
                SeminarsGroupedByDay.Add(seminars);
            }
        }

        public ObservableCollection<FavouriteSeminarsGroupedByDay> SeminarsGroupedByDay
        {
            get
            {
                return _seminarsGroupedByDay;
            }
            set
            {
                _seminarsGroupedByDay = value;
                OnPropertyChanged(nameof(SeminarsGroupedByDay));
            }
        }

        public ICommand OpenSeminarCommand { get; }

        public override async Task OnRefreshRequest()
        {
            // A refresh repeats the full load, which clears and rebuilds the groups.
            await InitViewModel();
        }
    }
}
