/*
 * Fetches, from the REST query service, the scans recorded for the registration held in the
 * current session, with no local storage.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Scan;

namespace RenreLia.Services
{
    public class ScanService : IScanService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;

        public ScanService(IRestApiClient restApiClient, ISessionManager sessionManager)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
        }

        public async Task<List<Scan>> GetScans()
        {
            // The registration is read from the session at call time, so one must be set before
            // this is called.
            return await _restApiClient.GetAsync<List<Scan>>(
                string.Format("Scan?registrationId={0}", _sessionManager.Registration.RegistrationId), ERestServiceType.QueryService);
        }
    }
}
