/*
 * Records user activity by posting a timestamped record of the activity type to the
 * Tracking/SaveUserActivity endpoint. One overload sends only the type. The other also attaches
 * the viewed entity's id, choosing the DTO field from the type.
 */
using System;
using System.Threading.Tasks;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Tracking;

namespace RenreLia.Services
{
    public class TrackingService : ITrackingService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly ISessionManager _sessionManager;

        public TrackingService(IRestApiClient restApiClient, ISessionManager sessionManager)
        {
            _restApiClient = restApiClient;
            _sessionManager = sessionManager;
        }

        public async Task SaveUserActivityTracking(ETrackingTypeDTO trackingType)
        {
            // ActivityDate is the device's local time at the moment of the call.
            var userTrackingDto = new UserActivityTrackingDTO()
            {
                ActivityDate = DateTime.Now,
                Type = trackingType,
            };


            await _restApiClient.PostAsync<string, UserActivityTrackingDTO>("Tracking/SaveUserActivity", userTrackingDto);
        }

        /// <summary>
        /// Only UsefulInfo uses the integer entityId. The detail and booth types use entityGuidId,
        /// and any other type is posted with no id at all.
        /// </summary>
        public async Task SaveUserActivityTracking(ETrackingTypeDTO trackingType, int? entityId, Guid? entityGuidId)
        {
            var userTrackingDto = new UserActivityTrackingDTO()
            {
                ActivityDate = DateTime.Now,
                Type = trackingType,
            };

            switch (trackingType)
            {
                case ETrackingTypeDTO.UsefulInfo:
                    userTrackingDto.EventInfoId = entityId;
                    break;
                case ETrackingTypeDTO.ExhibitorDetails:
                    userTrackingDto.ExhibitorId = entityGuidId;
                    break;
                case ETrackingTypeDTO.SeminarDetails:
                    userTrackingDto.SeminarId = entityGuidId;
                    break;
                case ETrackingTypeDTO.SpeakerDetails:
                    userTrackingDto.SpeakerId = entityGuidId;
                    break;
                // Both ExhibitorDetails and VirtualBooth fill ExhibitorId, so the two records
                // differ only by Type.
                case ETrackingTypeDTO.VirtualBooth:
                    userTrackingDto.ExhibitorId = entityGuidId;
                    break;


            }

            await _restApiClient.PostAsync<string, UserActivityTrackingDTO>("Tracking/SaveUserActivity", userTrackingDto);
        }
    }
}
