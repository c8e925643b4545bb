/*
 * Keeps a local store of exhibitors, their products and their answer selections in step with a
 * REST service, and gives the app filtered, sorted views of that store. DownloadRecords pulls the
 * three record kinds from the query service in parallel and upserts each record into its
 * repository. GetLastSyncDate supplies the newest LastModifiedDate so that a later download can
 * ask for changes only. Read methods filter by the session's current venue data group when one is
 * set, and attach each exhibitor's local profile before returning; list reads also attach
 * selection answer ids. Favourite flags live in the profile repository: they are saved locally
 * first and, when the device is online, posted for the session's registration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using RenreLia.Infrastructure;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using Plugin.Connectivity;
using RenreLia.Model;
using RenreLia.Model.Exhibitor;

namespace RenreLia.Services
{
    /// <summary>
    /// Profiles hold per-user state such as IsFavourite and are kept only locally, apart from
    /// favourites. Exhibitors, products and selections are copies of server data.
    /// </summary>
    public class ExhibitorService : IExhibitorService, IOfflineService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;
        private readonly IRepository<ExhibitorDTO> _exhibitorRepository;
        private readonly IRepository<ExhibitorProfile> _exhibitorProfileRepository;
        private readonly IRepository<ExhibitorProductDTO> _exhibitorProductRepository;
        private readonly IRepository<ExhibitorSelectionDTO> _exhibitorSelectionRepository;

        public ExhibitorService(IRestApiClient restApiClient, ISessionManager sessionManager, IRepository<ExhibitorDTO> exhibitorRepository, IConfiguration configuration, IRepository<ExhibitorProfile> exhibitorProfileRepository, IRepository<ExhibitorProductDTO> exhibitorProductRepository, IRepository<ExhibitorSelectionDTO> exhibitorSelectionRepository)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
            _exhibitorRepository = exhibitorRepository;
            _exhibitorProfileRepository = exhibitorProfileRepository;
            _exhibitorProductRepository = exhibitorProductRepository;
            _exhibitorSelectionRepository = exhibitorSelectionRepository;
        }

        public async Task<List<ExhibitorProductDTO>> GetDbExhibitorProducts()
        {
            // With no data group selected, every stored product is returned. Sorting on the
            // lower-cased name makes "apple" come before "Banana".
            if (_sessionManager.CurrentVenueDataGroup == null)
                return (await _exhibitorProductRepository.GetAll()).OrderBy(ex => ex.Name.ToLower()).ToList();

            return (await _exhibitorProductRepository
                .Get(ex => ex.DataGroupId == _sessionManager.CurrentVenueDataGroup.Id))
                .OrderBy(ex => ex.Name.ToLower()).ToList();
        }

        public async Task<List<ExhibitorDTO>> GetDbExhibitors()
        {
            List<ExhibitorDTO> exhibitors;

            if (_sessionManager.CurrentVenueDataGroup == null)
            {
                exhibitors = (await _exhibitorRepository
                    .Get(ex => ex.IsVisible))
                    .OrderBy(ex => ex.Name.ToLower())
                    .ToList();
            }
            else
            {
                // DataGroupIds is a bar-delimited string. Wrapping the id in bars makes it match
                // only as a whole entry, not as part of a longer id. Exhibitors with null
                // DataGroupIds are left out.
                exhibitors = (await _exhibitorRepository
                    .Get(ex => ex.IsVisible))
                    .Where(ex => ex.DataGroupIds != null && ex.DataGroupIds.Contains($"|{_sessionManager.CurrentVenueDataGroup.Id}|"))
                    .OrderBy(ex => ex.Name.ToLower())
                    .ToList();
            }

            // Profiles and selections are loaded with one query each for the whole list, not one
            // query per exhibitor.
            await FillExhibitorsRelations(exhibitors);

            return exhibitors;
        }

        public async Task<IEnumerable<ExhibitorDTO>> GetFavouriteExhibitors()
        {
            // Ids come from every stored profile. The join with GetDbExhibitors below drops
            // favourites whose exhibitor is hidden or outside the current data group.
            var favouriteExhibitorIds = (await _exhibitorProfileRepository.GetAll())
                .Where(s => s.IsFavourite).Select(s => s.ExhibitorId);

            var exhibitors = await GetDbExhibitors();

            return exhibitors.Where(e => favouriteExhibitorIds.Contains(e.Id));
        }

        public async Task ChangeExhibitorFavouriteStatus(ExhibitorDTO exhibitor, bool isFavourite = true)
        {
            // Expects Profile to be set already, as it is on exhibitors returned by this service's
            // read methods. The local save happens whether or not the device is online.
            exhibitor.Profile.IsFavourite = isFavourite;

            await _exhibitorProfileRepository.SaveOrUpdate(exhibitor.Profile);

            if (CrossConnectivity.Current.IsConnected)
            {
                // This sends the exhibitor id of every stored favourite, not just the one changed
                // here.
                var exhibitorIds = (await this._exhibitorProfileRepository.GetAll())
                    .Where(s => s.IsFavourite).Select(s => s.ExhibitorId).ToList();

                var model = new ExhibitorRegistrationModel()
                {
                    RegistrationId = _sessionManager.Registration.RegistrationId,
                    Exhibitors = exhibitorIds
                };

                // Because the full list is posted, a change saved while offline reaches the server
                // with the next change made while online.
                await _restApiClient.PostAsync<string, ExhibitorRegistrationModel>(
                    "Exhibitor/SaveFavouriteExhibitorsForRegistration", model, includeLiveLeadsToken: false);
            }
        }

        public async Task<ExhibitorDTO> GetExhibitorForStand(string standNumber)
        {
            // The stand match ignores case, and hidden exhibitors are left out. If several
            // exhibitors match, the first is returned. No data-group filter is applied, and only
            // the profile is attached, not the selections.
            var exhibitors = await _exhibitorRepository.Get(z => z.StandNumber.ToLower() == standNumber.ToLower() && z.IsVisible);
            ExhibitorDTO exhibitor = exhibitors.FirstOrDefault();

            if (exhibitor != null)
                await FillExhibitorRelations(exhibitor);

            return exhibitor;
        }

        public async Task DownloadFavouriteExhibitors()
        {
            // The server list is only added to the local store. A local favourite missing from
            // this list is left unchanged.
            var exhibitorIds = await _restApiClient.GetAsync<IEnumerable<Guid>>($"Exhibitor/GetFavouriteExhibitorsForRegistration/{_sessionManager.Registration.RegistrationId}", ERestServiceType.DefaultService);

            foreach (var id in exhibitorIds)
            {
                await _exhibitorProfileRepository.SaveOrUpdate(new ExhibitorProfile() { ExhibitorId = id, IsFavourite = true });
            }
        }

        public async Task<ExhibitorDTO> GetExhibitor(Guid id)
        {
            var exhibitors = await _exhibitorRepository.Get(e => e.Id == id);
            ExhibitorDTO exhibitor = exhibitors.FirstOrDefault();

            if (exhibitor != null)
                await FillExhibitorRelations(exhibitor);

            return exhibitor;
        }

        public async Task<DateTime?> GetLastSyncDate()
        {
            var exhibitors = await _exhibitorRepository.GetAll();

            // Returns null when the store is empty, which makes DownloadRecords fetch the full
            // exhibitor list.
            return exhibitors.OrderByDescending(z => z.LastModifiedDate).FirstOrDefault()?.LastModifiedDate;
        }

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            // The three downloads run at the same time. Only exhibitors are fetched incrementally;
            // products and selections are fetched in full every time. If one download fails, the
            // combined task faults, but records already saved by the others stay saved.
            await Task.WhenAll(SaveExhibitorsToDatabase(lastSyncDate), SaveExhibitorProductsToDatabase(), SaveExhibitorSelectionsToDatabase());
        }

        private async Task SaveExhibitorsToDatabase(DateTime? lastSyncDate)
        {
            List<ExhibitorDTO> exhibitors;

            if (lastSyncDate != null)
            {
                // The invariant culture and an explicit pattern keep the query string the same
                // whatever the device culture is.
                exhibitors = await _restApiClient.GetAsync<List<ExhibitorDTO>>(
                    $"Exhibitor/GetAll?venueId={_sessionManager.VenueId}&lastSyncDate={lastSyncDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffff", CultureInfo.InvariantCulture)}", ERestServiceType.QueryService);
            }
            else
            {
                exhibitors = await _restApiClient.GetAsync<List<ExhibitorDTO>>(
                    $"Exhibitor/GetAll?venueId={_sessionManager.VenueId}", ERestServiceType.QueryService);
            }

            foreach (var exhibitor in exhibitors)
            {
                await _exhibitorRepository.SaveOrUpdate(exhibitor);
            }
        }

        private async Task SaveExhibitorProductsToDatabase()
        {
            var exhibitorProducts = await _restApiClient.GetAsync<List<ExhibitorProductDTO>>(
                $"Exhibitor/GetAllExhibitorProducts?venueId={_sessionManager.VenueId}", ERestServiceType.QueryService);

            foreach (var exhibitorProduct in exhibitorProducts)
            {
                await _exhibitorProductRepository.SaveOrUpdate(exhibitorProduct);
            }
        }

        private async Task SaveExhibitorSelectionsToDatabase()
        {
            var exhibitorSelections = await _restApiClient.GetAsync<List<ExhibitorSelectionDTO>>(
                $"Exhibitor/GetAllExhibitorSelections?venueId={_sessionManager.VenueId}", ERestServiceType.QueryService);

            foreach (var exhibitorSelection in exhibitorSelections)
            {
                await _exhibitorSelectionRepository.SaveOrUpdate(exhibitorSelection);
            }
        }

        private async Task FillExhibitorRelations(ExhibitorDTO exhibitor)
        {
            var profiles = await _exhibitorProfileRepository.Get(e => e.ExhibitorId == exhibitor.Id);
            // When no profile is stored, an unsaved default is attached so callers can set flags
            // without checking for null. It is persisted only when something saves it, as
            // ChangeExhibitorFavouriteStatus does.
            exhibitor.Profile = profiles.FirstOrDefault() ?? new ExhibitorProfile { ExhibitorId = exhibitor.Id };
        }

        private async Task FillExhibitorsRelations(List<ExhibitorDTO> exhibitors)
        {
            var exhibitorIds = exhibitors.Select(e => e.Id).ToList();

            var profiles = await _exhibitorProfileRepository.Get(e => exhibitorIds.Contains(e.ExhibitorId));
            var selections = await _exhibitorSelectionRepository.Get(e => exhibitorIds.Contains(e.ExhibitorId));

            foreach (var exhibitor in exhibitors)
            {
                exhibitor.Profile = profiles.FirstOrDefault(e => e.ExhibitorId == exhibitor.Id) ?? new ExhibitorProfile { ExhibitorId = exhibitor.Id };
                // Selections become the list of answer ids for this exhibitor, and an empty list
                // when there are none.
                exhibitor.Selections = selections.FindAll(selection => selection.ExhibitorId == exhibitor.Id).Select(s => s.AnswerId).ToList();
            }
        }

        /// <summary>
        /// The offer flag is stored only locally; nothing is sent to the server.
        /// </summary>
        public async Task ChangeExhibitorOfferStatus(Guid id, bool isAccepted)
        {
            var exhibitor = (await _exhibitorRepository.Get(e => e.Id == id)).FirstOrDefault();
            exhibitor.IsOfferAccepted = isAccepted;
            await _exhibitorRepository.SaveOrUpdate(exhibitor);
        }

        public async Task<ExhibitorDTO> GetExhibitor(string groupCode)
        {
            // Fetched straight from the default service. The result is not stored, and no profile
            // or selections are attached.
            return await _restApiClient.GetAsync<ExhibitorDTO>("Exhibitor/GetExhibitor?groupCode=" + groupCode, ERestServiceType.DefaultService);
        }

        private bool Validate(ExhibitorDTO ex)
        {
            // Same data-group match as GetDbExhibitors. CurrentVenueDataGroup must not be null
            // here.
            return (ex.DataGroupIds != null && ex.DataGroupIds.Contains($"|{_sessionManager.CurrentVenueDataGroup.Id}|"));
        }
    }
}
