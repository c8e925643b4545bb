/*
 * Loads the user's scan history and groups it by calendar day, newest first, for a grouped list.
 * It also opens the seminar or exhibitor that a tapped scan refers to. InitViewModel first checks
 * connectivity and shows a no-wifi popup instead of loading when offline; otherwise it refills
 * Scans in place. OpenItemCommand ignores door scans and runs OpenItem through the base Executor.
 * OpenItem fetches the item by its id and either pushes a detail page or shows a not-found alert.
 */
using RenreLia.Interfaces;
using RenreLia.Model.Scan;
using RenreLia.Resources;
using RenreLia.Views.Exhibitor;
using RenreLia.Views.Popups;
using RenreLia.Views.Program;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.MyJourney
{
    public class MyJourneyViewModel : BaseViewModel
    {
        private readonly IScanService _scanService;
        private readonly INavigationManager _navigationManager;
        private readonly IExhibitorService _exhibitorService;
        private readonly ISeminarService _seminarService;
        public ICommand OpenItemCommand { get; }
        /// <summary>
        /// Scans is refilled by clearing and adding to this same instance, so a bound list keeps
        /// observing it; only the setter swaps the instance and raises a property change.
        /// </summary>
        private ObservableCollection<Group<Scan>> _scans = new ObservableCollection<Group<Scan>>();

        public MyJourneyViewModel(IConfigurationService configurationService, IScanService scansService, INavigationManager navigationManager,
            IExhibitorService exhibitorService, ISeminarService seminarService, ISessionManager sessionManager) :
            base(configurationService, sessionManager, true, true)
        {
            _scanService = scansService;
            _navigationManager = navigationManager;
            _exhibitorService = exhibitorService;
            _seminarService = seminarService;
            OpenItemCommand = new Command<Scan>(async scan =>
            {
                // Door scans have no detail page, so tapping one does nothing.
                if (scan.ScanType == EScanType.Door)
                    return;

                await Executor(() => OpenItem(scan), true);
            });
        }

        private async Task OpenItem(Scan scan)
        {
            // Scan types other than Seminar and Exhibitor fall through the switch with no action.
            switch (scan.ScanType)
            {
                case EScanType.Seminar:
                    var seminar = await _seminarService.GetSeminar(scan.SeminarId.Value);
                    if (seminar != null)
                        await _navigationManager.Navigation.PushAsync(new SeminarDetails(seminar, true));
                    else
                    {
                        await _navigationManager.CurrentPage.DisplayAlert(AppResource.MyJourney_NotFound,
                            AppResource.MyJourney_SeminarNotFound, AppResource.Global_OK);
                    }

                    break;
                case EScanType.Exhibitor:
                    var exhibitor = await _exhibitorService.GetExhibitor(scan.ExhibitorId.Value);
                    if (exhibitor != null)
                        await _navigationManager.Navigation.PushAsync(new ExhibitorDetailsPage(exhibitor, true));
                    else
                    {
                        await _navigationManager.CurrentPage.DisplayAlert(AppResource.MyJourney_NotFound,
                            AppResource.MyJourney_ExhibitorNotFound, AppResource.Global_OK);
                    }

                    break;
            }
        }

        protected override async Task InitViewModel()
        {
            // When offline, nothing is fetched and Scans keeps its previous contents.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await PopupNavigation.PushAsync(new NoWifiPopup(), true);
                return;
            }

            var scans = await _scanService.GetScans();
            // GroupBy keeps source order, so sorting first makes both the groups and the items
            // within each group newest first. For example, scans at 10:00 and 14:00 on one day and
            // 09:00 on the next give two groups: the later day first, then the earlier day with
            // 14:00 before 10:00.
            var grouped = scans.OrderByDescending(s => s.ScanDate).GroupBy(s => s.ScanDate.Date);

            // Clearing rather than assigning a new collection keeps the same instance bound to the
            // view.
            Scans.Clear();

            foreach (var grouping in grouped)
            {
                var dayGroup = new Group<Scan>(grouping.Key);

                foreach (var scan in grouping)
                {
                    dayGroup.Add(scan);
                    // Flags the day's earliest scan as IsLast and its latest as IsFirstInDay,
                    // marking where each day group ends and starts.
                    grouping.Last().IsLast = true;
                    grouping.First().IsFirstInDay = true;
                }

                Scans.Add(dayGroup);
            }
        }

        public ObservableCollection<Group<Scan>> Scans
        {
            get { return _scans; }
            set
            {
                _scans = value;
                OnPropertyChanged();

            }
        }
    }
}
