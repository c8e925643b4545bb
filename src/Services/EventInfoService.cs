/*
 * Keeps a local repository of event info records for the session's venue in step with the REST
 * query service, and serves the active ones to callers. GetLastSyncDate finds the newest
 * LastModifiedDate already stored, and passing that to DownloadRecords asks the server only for
 * records changed since then. Passing null instead fetches everything for the venue. Each
 * downloaded record is saved or updated in the repository.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.EventInfo;

namespace RenreLia.Services
{
    public class EventInfoService : IEventInfoService, IOfflineService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;
        private readonly IRepository<EventInfoDTO> _eventInfoRepository;

        public EventInfoService(IRestApiClient restApiClient, ISessionManager sessionManager, IRepository<EventInfoDTO> eventInfoRepository)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
            _eventInfoRepository = eventInfoRepository;

        }

        public async Task<List<EventInfoDTO>> GetDbEventInfos()
        {
            // Only active records are returned, though inactive ones stay stored and still count
            // for the sync date.
            var dbEventInfos = await _eventInfoRepository.Get(u => u.IsActive);
            return dbEventInfos.OrderBy(u => u.OrderId).ToList();
        }

        public async Task<DateTime?> GetLastSyncDate()
        {
            // All stored rows are read, so the result is null only when the repository is empty.
            var dbEventInfos = await _eventInfoRepository.GetAll();
            return dbEventInfos
                .OrderByDescending(z => z.LastModifiedDate)
                .FirstOrDefault()?.LastModifiedDate;
        }

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            List<EventInfoDTO> eventInfoDTOs;
            if (lastSyncDate.HasValue)
            {
                // Invariant culture with four fractional digits keeps the query string the same
                // whatever the device's regional settings.
                eventInfoDTOs = await _restApiClient.GetAsync<List<EventInfoDTO>>(
                       $"EventInfo/GetAll?venueId={_sessionManager.VenueId}&lastSyncDate={lastSyncDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffff", CultureInfo.InvariantCulture)}", ERestServiceType.QueryService);
            }
            else
            {
                eventInfoDTOs = await _restApiClient.GetAsync<List<EventInfoDTO>>(
                       $"EventInfo/GetAll?venueId={_sessionManager.VenueId}", ERestServiceType.QueryService);
            }

            // Records are written one at a time, so a failure partway leaves the earlier ones
            // already saved.
            foreach (var eventInfoDto in eventInfoDTOs)
            {
                await _eventInfoRepository.SaveOrUpdate(eventInfoDto);
            }
        }
    }
}
