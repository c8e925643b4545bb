/*
 * Keeps a local store of seminars, with their speakers, tags and per-seminar profiles, in step
 * with a REST backend, and serves seminar lists from that store. DownloadRecords fetches seminars
 * from the server and replaces each fetched seminar's stored speakers and tags. It downloads
 * incrementally when given a date, which GetLastSyncDate derives from the newest stored
 * LastModifiedDate. The read methods load seminars from the repositories and attach speakers, tags
 * and a profile, building an unsaved empty profile when none is stored. Favourite changes are
 * saved locally first and posted when a connection exists, while the booking methods call the
 * server directly with the session's registration id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using RenreLia.Interfaces;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Model;
using RenreLia.Model.Seminar;
using Plugin.Connectivity;
using RenreLia.Infrastructure;

namespace RenreLia.Services
{
    /// <summary>
    /// GetLastSyncDate and DownloadRecords work as a pair: the date returned by the first decides
    /// whether the second asks the server for changes or for everything.
    /// </summary>
    public class SeminarService : ISeminarService, IOfflineService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;
        private readonly IRepository<SeminarDTO> _seminarRepository;
        private readonly IRepository<SeminarSpeakerDTO> _seminarSpeakerRepository;
        private readonly IRepository<SeminarTagDTO> _seminarTagRepository;
        private readonly IRepository<SeminarProfile> _seminarProfileRepository;
        private readonly IConfiguration _configuration;

        public SeminarService(IRestApiClient restApiClient, ISessionManager sessionManager, IRepository<SeminarDTO> seminarRepository, IRepository<SeminarSpeakerDTO> seminarSpeakerRepository, IRepository<SeminarTagDTO> seminarTagRepository, IRepository<SeminarProfile> seminarProfileRepository, IConfiguration configuration)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
            _seminarRepository = seminarRepository;
            _seminarSpeakerRepository = seminarSpeakerRepository;
            _seminarTagRepository = seminarTagRepository;
            _seminarProfileRepository = seminarProfileRepository;
            _configuration = configuration;
        }

        public async Task<List<SeminarDTO>> GetDbSeminars()
        {
            List<SeminarDTO> seminars;

            // With no venue data group in the session, every visible seminar is returned;
            // otherwise the list is also narrowed to that group.
            if (_sessionManager.CurrentVenueDataGroup == null)
            {
                var result = await _seminarRepository.GetAllOrdered(s => s.StartDate);
                // The repository's StartDate order is replaced by a case-insensitive name order,
                // so callers get seminars alphabetically.
                seminars = result.Where(ex => ex.IsVisible).OrderBy(ex => ex.Name.ToLower()).ToList();
            }
            else
            {
                var result = await _seminarRepository.GetAllOrdered(s => s.StartDate);
                // DataGroupIds is matched as a pipe-delimited string with the id wrapped in pipes,
                // so group 7 matches "|3|7|" but not "|17|"; seminars with null DataGroupIds are
                // dropped whenever a group is set.
                seminars = result.Where(ex => ex.IsVisible  && ex.DataGroupIds != null && ex.DataGroupIds.Contains($"|{_sessionManager.CurrentVenueDataGroup.Id}|")).OrderBy(ex => ex.Name.ToLower()).ToList();
            }
            await this.FillSeminarsRelations(seminars);
            
            return seminars;
        }

        /// <summary>
        /// Needs seminar.Profile to be non-null, which GetDbSeminars, GetSeminar and
        /// GetFavouriteSeminars ensure through the relation fill.
        /// </summary>
        public async Task ChangeSeminarFavouriteStatus(SeminarDTO seminar, bool isFavourite = true)
        {
            seminar.Profile.IsFavourite = isFavourite;
            // The profile is saved before the connectivity check, so the change is kept locally
            // even when offline; nothing here sends it later.
            await _seminarProfileRepository.SaveOrUpdate(seminar.Profile);

            if (CrossConnectivity.Current.IsConnected)
            {
                // The full set of favourites from all stored profiles is posted, not just the
                // seminar that changed.
                var venueFavouriteSeminarIds = (await _seminarProfileRepository.GetAll()).Where(s => s.IsFavourite).Select(s => s.SeminarId).ToList();

                var model = new SeminarRegistrationModel
                { RegistrationId = _sessionManager.Registration.RegistrationId, Seminars = venueFavouriteSeminarIds };

                await _restApiClient.PostAsync<string, SeminarRegistrationModel>("Seminar/SaveFavouriteSeminarsForRegistration", model, false);
            }
            
        }

        /// <summary>
        /// Returns null when no stored seminar has the id; relations are loaded only for a found
        /// seminar.
        /// </summary>
        public async Task<SeminarDTO> GetSeminar(Guid seminarId)
        {
            var result = await _seminarRepository.Get(s => s.Id == seminarId);
            var seminar = result.FirstOrDefault();
            if (seminar != null)
                await this.FillSeminarRelations(seminar);

            return seminar;
        }

        public async Task<List<SeminarDTO>> GetFavouriteSeminars()
        {
            // Favourites come from profiles only, so the result ignores the IsVisible flag and the
            // venue data group that GetDbSeminars applies.
            var favouriteSeminarIds = (await _seminarProfileRepository.GetAll()).Where(s => s.IsFavourite).Select(s => s.SeminarId);
            var seminars = await _seminarRepository.Get(s => favouriteSeminarIds.Contains(s.Id));
            await this.FillSeminarsRelations(seminars);

            return seminars;
        }

        public async Task<DateTime?> GetLastSyncDate()
        {
            var seminars = await _seminarRepository.GetAll();
            // Null when the store is empty, which makes DownloadRecords take the full-download
            // branch.
            return seminars.OrderByDescending(z => z.LastModifiedDate).FirstOrDefault()?.LastModifiedDate;
        }

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            List<SeminarDTO> seminars;
            // The incremental request sends the date in invariant culture with four fractional
            // digits, so the query string does not depend on the device's locale.
            if (lastSyncDate != null)
                seminars = await _restApiClient.GetAsync<List<SeminarDTO>>($"Seminar/GetAll?venueId={ _sessionManager.VenueId }" + $"&lastSyncDate={lastSyncDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffff", CultureInfo.InvariantCulture)}", ERestServiceType.QueryService);
            else
                seminars = await _restApiClient.GetAsync<List<SeminarDTO>>($"Seminar/GetAll?renreLiaId="+ $"{_configuration.RenreLiaId}&venueId={_sessionManager.VenueId}", ERestServiceType.QueryService);

            // Stored speakers and tags are deleted only for seminars in the response, so children
            // that the server dropped do not linger; seminars absent from the response keep theirs
            // untouched.
            foreach (var seminar in seminars)
            {
                var speakers = await _seminarSpeakerRepository.Get(z => z.SeminarId == seminar.Id);
                foreach (var speaker in speakers)
                {
                    await _seminarSpeakerRepository.Delete(speaker);
                }
            }
            
            foreach (var seminar in seminars)
            {
                var tags = await _seminarTagRepository.Get(z => z.SeminarId == seminar.Id);
                foreach (var tag in tags)
                {
                    await _seminarTagRepository.Delete(tag);
                }
            }
            
            // Each seminar is saved before its children; when Speakers or Tags is null the seminar
            // ends up with none, because its old ones were already deleted above.
            foreach (var seminar in seminars)
            {
                await _seminarRepository.SaveOrUpdate(seminar);

                if (seminar.Speakers != null)
                {
                    foreach (var speaker in seminar.Speakers)
                    {
                        await _seminarSpeakerRepository.SaveOrUpdate(speaker);
                    }
                }

                if (seminar.Tags != null)
                {
                    foreach (var tag in seminar.Tags)
                    {
                        await _seminarTagRepository.SaveOrUpdate(tag);
                    }
                }
            }
        }

        /// <summary>
        /// Speakers and tags are replaced by whatever the repositories hold for this seminar id.
        /// </summary>
        public async Task FillSeminarRelations(SeminarDTO seminar)
        {
            seminar.Speakers = await _seminarSpeakerRepository.Get(s=>s.SeminarId == seminar.Id);
            seminar.Tags = await _seminarTagRepository.Get(s => s.SeminarId == seminar.Id);
            var profile = (await _seminarProfileRepository.Get(s=>s.SeminarId == seminar.Id)).FirstOrDefault();

            // A missing profile is created in memory with the seminar id set, and it reaches the
            // repository only if ChangeSeminarFavouriteStatus saves it.
            if (profile==null)
            {
                profile = new SeminarProfile();
                profile.SeminarId = seminar.Id;
            }
            seminar.Profile = profile;
        }

        /// <summary>
        /// Profiles are read once for the whole list instead of one query per seminar. Speakers and
        /// tags are still queried per seminar.
        /// </summary>
        private async Task FillSeminarsRelations(List<SeminarDTO> seminars)
        {

            // Speakers and tags still cost two queries per seminar, so a list of n seminars makes
            // 2n repository calls plus one for profiles.
            foreach (var seminar in seminars)
            {
                seminar.Speakers = await _seminarSpeakerRepository.Get(s=>s.SeminarId == seminar.Id);
                seminar.Tags = await _seminarTagRepository.Get(s => s.SeminarId == seminar.Id);
            }
            var allSeminarProfiles = await _seminarProfileRepository.GetAll();

            foreach (var seminarDto in seminars)
            {
                // Profiles are matched in memory against the single GetAll result; if several
                // share a SeminarId, the first one is used.
                var relatedToSeminar = allSeminarProfiles.Where(s => s.SeminarId == seminarDto.Id);
                var profile = relatedToSeminar.FirstOrDefault();

                if (profile == null)
                {
                    profile = new SeminarProfile();
                    profile.SeminarId = seminarDto.Id;
                }
                seminarDto.Profile = profile;
            }
        }

        /// <summary>
        /// Requires _sessionManager.Registration to be set; the booking is posted against the
        /// session's registration, and the local store is not updated.
        /// </summary>
        public async Task AddSeminarBooking(Guid seminarId)
        {
            await _restApiClient.PostAsync<string, SeminarBookingRequest>("Seminar/AddSeminarBooking", new SeminarBookingRequest
            {
                SeminarId = seminarId,
                EventRegistrationId = _sessionManager.Registration.RegistrationId
            }, false);
        }

        /// <summary>
        /// Mirrors AddSeminarBooking with the same request shape, sent to the removal endpoint.
        /// </summary>
        public async Task RemoveSeminarBooking(Guid seminarId)
        {
            await _restApiClient.PostAsync<string, SeminarBookingRequest>("Seminar/RemoveSeminarBooking", new SeminarBookingRequest
            {
                SeminarId = seminarId,
                EventRegistrationId = _sessionManager.Registration.RegistrationId
            }, false);
        }

        /// <summary>
        /// One server call returns both whether this registration already booked the seminar and
        /// whether the seminar is full.
        /// </summary>
        public async Task<RegistrationSeminarBookingStatusResponse> CheckIfSeminarBookingExistForEventRegistrationAndIfSeminarIsFullyBooked(Guid seminarId)
        {
            return await _restApiClient.GetAsync<RegistrationSeminarBookingStatusResponse>($"Seminar/CheckIfSeminarBookingExistForEventRegistrationAndIfSeminarIsFullyBooked?seminarId={seminarId}&eventRegistrationId={_sessionManager.Registration.RegistrationId}", ERestServiceType.DefaultService);
        }

        public async Task<bool> CheckIfRegistrationBookingsLimitExceeded()
        {
            return await _restApiClient.GetAsync<bool>($"Seminar/CheckIfRegistrationBookingsLimitExceeded?eventRegistrationId={_sessionManager.Registration.RegistrationId}", ERestServiceType.DefaultService);
        }

        public async Task<bool> CheckIfSeminarFullyBooked(Guid seminarId)
        {
            return await _restApiClient.GetAsync<bool>($"Seminar/CheckIfSeminarFullyBooked?seminarId={seminarId}", ERestServiceType.DefaultService);
        }

        /// <summary>
        /// Read from the QueryService, while the booking checks above go to the DefaultService.
        /// </summary>
        public async Task<List<EventRegistrationSeminarBookingDTO>> GetAllSeminarBookings()
        {
            return await _restApiClient.GetAsync<List<EventRegistrationSeminarBookingDTO>>($"Seminar/GetAllSeminarBookings?eventRegistrationId={_sessionManager.Registration.RegistrationId}", ERestServiceType.QueryService);
        }

        /// <summary>
        /// seminarPlannerId is passed through unchanged to the server, which returns the tracks to
        /// book before this seminar.
        /// </summary>
        public async Task<List<SimpleSeminarTrackDTO>> GetSeminarTracksToBookBeforeBookingSeminar(Guid seminarId, int seminarPlannerId)
        {
            return await _restApiClient.GetAsync<List<SimpleSeminarTrackDTO>>($"Seminar/GetSeminarTracksToBookBeforeBookingSeminar?seminarId={seminarId}&seminarPlannerId={seminarPlannerId}", ERestServiceType.DefaultService);
        }
    }
}
