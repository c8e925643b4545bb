/*
 * Keeps a local copy of the seminar theatres for the session's venue and serves it to the app.
 * DownloadRecords asks the query service for either every theatre or only those changed since a
 * given date, and stores each one. A caller can pass the date from GetLastSyncDate to
 * DownloadRecords. GetDbTheatres then reads the stored copy, filtered by venue and visibility.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Seminar;

namespace RenreLia.Services
{
    public class SeminarTheatreService : ISeminarTheatreService, IOfflineService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly IRepository<SeminarTheatreDTO> _seminarTheatreRepository;
        private readonly ISessionManager _sessionManager;

        public SeminarTheatreService(IRestApiClient restApiClient, ISessionManager sessionManager,
             IRepository<SeminarTheatreDTO> seminarTheatreRepository)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
            _seminarTheatreRepository = seminarTheatreRepository;
        }
        public async Task<List<SeminarTheatreDTO>> GetDbTheatres()
        {
            var theatres =  await _seminarTheatreRepository.GetAllOrdered(s => s.Name);
            // Filtering happens in memory after every stored theatre has been loaded. The re-sort
            // on the lower-cased name makes the order case-insensitive, so "alpha" comes before
            // "Beta".
            return theatres.Where(theatre => theatre.VenueId == _sessionManager.VenueId && theatre.IsVisible)
                .OrderBy(ex=>ex.Name.ToLower())
                .ToList();
        }

        /// <summary>
        /// Takes the newest LastModifiedDate among the stored theatres of the current venue. Returns
        /// null when it has none.
        /// </summary>
        public async Task<DateTime?> GetLastSyncDate()
        {
            IList<SeminarTheatreDTO> seminarTheatres = (await _seminarTheatreRepository.GetAll()).Where(z => z.VenueId == _sessionManager.VenueId).ToList();
            return seminarTheatres.OrderByDescending(z => z.LastModifiedDate).FirstOrDefault()?.LastModifiedDate;
        }

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            // A null date requests the full list for the venue. Otherwise the date is written with
            // the invariant culture, as year-month-day, then T and time, with four
            // fractional-second digits, so the format does not vary with the device's locale.
            var seminarTheatres = lastSyncDate == null
                ? await _restApiClient.GetAsync<List<SeminarTheatreDTO>>($"SeminarTheatre/GetAll?venueId={_sessionManager.VenueId}",
                ERestServiceType.QueryService)
                : await _restApiClient.GetAsync<List<SeminarTheatreDTO>>($"SeminarTheatre/GetAll?venueId={_sessionManager.VenueId}&lastSyncDate=" + $"{lastSyncDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffff", CultureInfo.InvariantCulture)}",
                ERestServiceType.QueryService);

            // Each returned theatre goes through SaveOrUpdate one at a time. Nothing is removed
            // locally, so theatres absent from the response stay stored.
            foreach (var theatre in seminarTheatres)
                await _seminarTheatreRepository.SaveOrUpdate(theatre);
        }
    }
}
