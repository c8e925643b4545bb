/*
 * Keeps a local copy of speakers in sync with the REST API and serves it to the app, filtered by
 * the session's venue data group. DownloadRecords uses GetLastSyncDate to ask only for changes.
 * Visible speakers are saved and hidden ones deleted. GetDbSpeakers reads the local store ordered
 * by surname and attaches each speaker's seminar links from a second repository.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Seminar;
using RenreLia.Model.Speaker;

namespace RenreLia.Services
{
    public class SpeakerService : ISpeakerService, IOfflineService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;
        private readonly IRepository<SpeakerDTO> _speakerRepository;
        private readonly IRepository<SeminarSpeakerDTO> _seminarSpeakerRepository;

        public SpeakerService(IRestApiClient restApiClient, ISessionManager sessionManager, IRepository<SpeakerDTO> speakerRepository, IRepository<SeminarSpeakerDTO> seminarSpeakerRepository)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;

            _speakerRepository = speakerRepository;
            _seminarSpeakerRepository = seminarSpeakerRepository;
        }

        public async Task<List<SpeakerDTO>> GetDbSpeakers()
        {
            // DataGroupIds is matched as a pipe-delimited list, so group 1 searches for "|1|" and
            // does not match a speaker whose list is "|12|". Without a current data group, every
            // stored speaker is returned and IsVisible is not checked.
            var results = _sessionManager.CurrentVenueDataGroup == null ?
                (await _speakerRepository.GetAllOrdered(s => s.Surname)).ToList() :
                (await _speakerRepository.GetAllOrdered(s => s.Surname)).Where(ex => ex.IsVisible && ex.DataGroupIds != null && ex.DataGroupIds.Contains($"|{_sessionManager.CurrentVenueDataGroup.Id}|")).ToList();


            // Seminar links are loaded with one repository query per speaker, after filtering, so
            // only returned speakers are queried.
            foreach (var speaker in results)
                speaker.Seminars = await _seminarSpeakerRepository.Get(z => z.SpeakerId == speaker.Id);

            return results;
        }

		/// <summary>
		/// The newest LastModifiedDate in the local store marks the last sync; an empty store
		/// yields null, which makes DownloadRecords fetch everything.
		/// </summary>
		public async Task<DateTime?> GetLastSyncDate() => (await _speakerRepository.GetAll()).OrderByDescending(z => z.LastModifiedDate).FirstOrDefault()?.LastModifiedDate;

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            // The incremental request formats the date with the invariant culture and four
            // fractional-second digits, so the query string does not depend on device locale.
            var speakers = lastSyncDate != null
                ? await _restApiClient.GetAsync<List<SpeakerDTO>>($"Speaker/GetAll?venueId={_sessionManager.VenueId}&lastSyncDate={lastSyncDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffff", CultureInfo.InvariantCulture)}", ERestServiceType.QueryService)
                : await _restApiClient.GetAsync<List<SpeakerDTO>>($"Speaker/GetAll?venueId={_sessionManager.VenueId}", ERestServiceType.QueryService);

            foreach (var speaker in speakers)
            {
                // A speaker that arrives hidden is removed from the local store, which is how
                // deletions on the server reach the device.
                if (speaker.IsVisible)
                    await _speakerRepository.SaveOrUpdate(speaker);
                else
                    await _speakerRepository.Delete(speaker);
            }
        }
    }
}
