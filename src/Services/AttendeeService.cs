/*
 * Fetches the attendee list from the query service for the venue and badge type of the current
 * session. The service holds no state beyond the injected REST client and session manager.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using RenreLia.Infrastructure;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Attendees;

namespace RenreLia.Services
{
    public class AttendeeService :IAttendeeService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;

        public AttendeeService(IRestApiClient restApiClient, ISessionManager sessionManager)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
        }
        public  async Task<List<AttendeeDTO>> GetAllAttendees()
        {

            // Both query values are read from the session manager at call time. A null
            // Registration throws here before any request is sent.
            return await _restApiClient.GetAsync<List<AttendeeDTO>>($"Attendee/GetAllAttendees?venueId={_sessionManager.VenueId}&registrationBadgeTypeId={_sessionManager.Registration.BadgeTypeId}",
                           ERestServiceType.QueryService);

        }

    }
}
