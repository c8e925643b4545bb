/*
 * Mirrors seminar tracks from the query service into a local repository and serves the visible
 * ones from it. GetLastSyncDate yields the newest stored modification stamp, which DownloadRecords
 * can send so it fetches only later changes for the session's venue before saving each record.
 * GetDbTracks narrows stored tracks to the session's venue data group when one is set.
 */
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Seminar;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace RenreLia.Services
{
    public class SeminarTrackService : ISeminarTrackService, IOfflineService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;
        private readonly IRepository<SeminarTrackDTO> _seminarTrackRepository;

        public SeminarTrackService(IRestApiClient restApiClient, ISessionManager sessionManager, IRepository<SeminarTrackDTO> seminarTrackRepository)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
            _seminarTrackRepository = seminarTrackRepository;
        }

        public async Task<List<SeminarTrackDTO>> GetDbTracks()
        {
            if(_sessionManager.CurrentVenueDataGroup == null)
            {
                return (await _seminarTrackRepository.GetAllOrdered(s => s.Name)).Where(ex => ex.IsVisible).OrderBy(ex => ex.Name.ToLower()).ToList();
            }
            else
            {
                // DataGroupIds is matched as a pipe-delimited string, so the id is wrapped in
                // pipes to avoid partial hits: id 4 matches "|4|" inside "|12|4|" but not "|14|".
                // The results are re-sorted case-insensitively by lowercased name.
                return (await _seminarTrackRepository.GetAllOrdered(s=>s.Name)).Where(ex=> ex.IsVisible && ex.DataGroupIds != null && ex.DataGroupIds.Contains($"|{_sessionManager.CurrentVenueDataGroup.Id}|")).OrderBy(ex => ex.Name.ToLower()).ToList();
            }
        }

        public async Task<DateTime?> GetLastSyncDate()
        {
            var allTracks = await _seminarTrackRepository.GetAll();
            // Newest stored LastModifiedDate, or null when the store is empty, which makes the
            // next download a full fetch.
            return allTracks.OrderByDescending(z => z.LastModifiedDate).FirstOrDefault()?.LastModifiedDate;
        }

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            List<SeminarTrackDTO> allTracks;
            if (lastSyncDate != null)
                allTracks = await _restApiClient.GetAsync<List<SeminarTrackDTO>>($"SeminarTrack/GetAll?venueId={_sessionManager.VenueId}&lastSyncDate={lastSyncDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffff", CultureInfo.InvariantCulture)}", ERestServiceType.QueryService);
            else
                allTracks = await _restApiClient.GetAsync<List<SeminarTrackDTO>>($"SeminarTrack/GetAll?venueId={_sessionManager.VenueId}", ERestServiceType.QueryService);

            foreach (var item in allTracks)
            {
                await _seminarTrackRepository.SaveOrUpdate(item);
            }
        }
    }
}
