/*
 * Signs a user in against the REST API and, on success, stores the returned registration, event
 * and venue in the session manager. Both public entry points build a request that carries the
 * device's details and post it to their own endpoint. They then pass the result to one shared
 * handler. That handler turns the HTTP result into a LoginResultDTO, reporting success only when
 * the response holds both a registration and an event.
 */
using System.Threading.Tasks;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Authentication;
using RenreLia.Model.Registrations;

namespace RenreLia.Services
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;
        private readonly IDeviceInfoProvider _deviceInfoProvider;

        public AuthenticationService(IRestApiClient restApiClient, ISessionManager sessionManager, IDeviceInfoProvider deviceInfoProvider)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
            _deviceInfoProvider = deviceInfoProvider;
        }

        /// <summary>
        /// Username/password sign-in: device details from the provider travel with the credentials,
        /// and the response goes through the same handling as a badge sign-in.
        /// </summary>
        public async Task<LoginResultDTO> Login(string username, string password)
        {
            var authenticationDetails = new AuthenticationDetails
            {
                Username = username,
                Password = password,
                DeviceInfo = _deviceInfoProvider.GetDeviceInfo()
            };

            var result = await _restApiClient.PostAsync<AuthenticationResponseDTO, AuthenticationDetails>("Authentication/Post", authenticationDetails);

            return HandleLoginResponse(result);
        }

        /// <summary>
        /// Badge sign-in needs only the badge identifier plus device details, and posts to a
        /// separate endpoint from the password overload.
        /// </summary>
        public async Task<LoginResultDTO> Login(string badgeId)
        {
            var authenticationDetails = new BadgeAuthentication
            {
                BadgeId = badgeId,
                DeviceInfo = _deviceInfoProvider.GetDeviceInfo()
            };

            var result = await _restApiClient.PostAsync<AuthenticationResponseDTO, BadgeAuthentication>("Authentication/BadgeAuthentication", authenticationDetails);

            return HandleLoginResponse(result);
        }

        /// <summary>
        /// Session state is written only on the success path, so a failed or incomplete response
        /// leaves any earlier session details unchanged.
        /// </summary>
        private LoginResultDTO HandleLoginResponse(RestResult<AuthenticationResponseDTO> result)
        {
            if (result.IsSuccessHttpStatus)
            {
                // An HTTP success alone is not enough: if the body lacks either the registration
                // or the event, control falls through to the failure result below.
                if (result.Result?.Registration != null && result.Result?.Event != null)
                {
                    // Each field is copied into a new RegistrationDTO, so the session holds its
                    // own object rather than the response's registration instance.
                    _sessionManager.SetRegistrationDetails(new RegistrationDTO
                    {
                        Forename = result.Result.Registration.Forename,
                        Surname = result.Result.Registration.Surname,
                        Company = result.Result.Registration.Company,
                        JobTitle = result.Result.Registration.JobTitle,
                        PhotoId = result.Result.Registration.PhotoId,
                        Mobile = result.Result.Registration.Mobile,
                        Email = result.Result.Registration.Email,
                        BadgeId = result.Result.Registration.BadgeId,
                        RegistrationId = result.Result.Registration.RegistrationId,
                        RegCode = result.Result.Registration.RegCode,
                        BadgeTypeId = result.Result.Registration.BadgeTypeId,
                        BadgeTypeName = result.Result.Registration.BadgeTypeName
                    });

                    _sessionManager.SetEventDetails(result.Result.Event);
                    _sessionManager.SetVenueDetails(result.Result.VenueId);

                    return new LoginResultDTO
                    {
                        IsSuccess = true
                    };
                }
            }

            // Failure result with IsSuccess left unset; the message prefers the one in the
            // response body and falls back to the RestResult's own message when the body or its
            // message is null.
            return new LoginResultDTO
            {
                Message = result.Result?.Message ?? result.Message
            };
        }
    }
}
