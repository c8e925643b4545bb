/*
 * Reads the exhibitors collected under the current registration from the query service and records
 * new exhibitor scans by posting them. Both calls take the registration id from the session
 * manager when they run, so they always use whichever registration is current.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Authentication;
using System;
using System.Net.Http;
using RenreLia.Model.ContentCollect;
using Unity;
using RenreLia.Model;

namespace RenreLia.Services
{
    public class ContentCollectService : IContentCollectService
    {

        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;
        public ContentCollectService(IRestApiClient restApiClient, ISessionManager sessionManager)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
        }
        public async Task<List<ContentCollectExhibitorDTO>> GetContentCollectExhibitorDTO()
        {
            return await _restApiClient.GetAsync<List<ContentCollectExhibitorDTO>>
                    ($"ContentCollect/GetAll?registrationId={_sessionManager.Registration.RegistrationId}",
                    ERestServiceType.QueryService);
        }

        public async Task ScanExhibitor(string barcode)
        {

            // The scan is stamped with the device's local time from DateTime.Now, not UTC, at the
            // moment the request is built.
            var contentCollectRequest = new ContentCollectRequest { ScanDate = DateTime.Now, Barcode = barcode, RegistrationId = _sessionManager.Registration.RegistrationId };
            // The reply is typed as AuthenticationResponseDTO but is discarded, so the method only
            // awaits completion of the post. The third argument, false, is passed straight to
            // PostAsync.
            await _restApiClient.PostAsync<AuthenticationResponseDTO, ContentCollectRequest>($"ContentCollect/Post",
                contentCollectRequest, false);

        }
    }
}
