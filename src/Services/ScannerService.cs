/*
 * Records a badge scan for an exhibitor by filling a request from the current session's badge and
 * the local clock, then posting it to the REST API's scanner endpoint.
 */
using System;
using System.Threading.Tasks;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Scanner;

namespace RenreLia.Services
{
    public class ScannerService : IScannerService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;

        public ScannerService(IRestApiClient restApiClient, ISessionManager sessionManager)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
        }

        public async Task SaveScan(Guid exhibitorId)
        {
            // BadgeId is read from the session's Registration at call time, and ScanDate uses
            // local rather than UTC time.
            var scanRequest = new SaveScanRequest
            {
                ExhibitorId = exhibitorId,
                BadgeId = _sessionManager.Registration.BadgeId,
                ScanDate = DateTime.Now
            };
            // The posted call's string result is not used.
            await _restApiClient.PostAsync<string, SaveScanRequest>("Scanner/SaveScan", scanRequest, false);
        }
    }
}
