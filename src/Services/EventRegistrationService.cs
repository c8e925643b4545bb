/*
 * Wraps two event-registration REST calls: EditEventRegistration packs the caller's contact
 * details, card question and optional photo id into one request sent by PUT, and
 * GetCurrentEventRegistration fetches the registration by GET. Both forward to the injected
 * IRestApiClient and return its RegistrationDTO unchanged, and the class holds no other state.
 */
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.ContactBlock;
using RenreLia.Model.Registrations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenreLia.Services
{
    public class EventRegistrationService : IEventRegistrationService
    {
        private readonly IRestApiClient _restApiClient;

        public EventRegistrationService(IRestApiClient restApiClient)
        {
            _restApiClient = restApiClient;
        }

        /// <summary>
        /// imageId defaults to null, so an edit without a new photo sends a null RecipientPhotoId.
        /// </summary>
        public async Task<RegistrationDTO> EditEventRegistration(Guid eventRegistrationId,
            Dictionary<EContactFieldTypeDTO, string> contactDetails, CardQuestionDTO cardQuestion, Guid? imageId = null)
        {
            return await _restApiClient.PutAsync<RegistrationDTO, EditEventRegistrationRequest>(
                "EventRegistration/EditEventRegistration",
                new EditEventRegistrationRequest
                {
                    ContactDetails = contactDetails,
                    RecipientPhotoId = imageId,
                    Id = eventRegistrationId,
                    CardQuestion = cardQuestion,
                });
        }
        
        public async Task<RegistrationDTO> GetCurrentEventRegistration()
        {
            return await _restApiClient.GetAsync<RegistrationDTO>(
                "EventRegistration/GetCurrentEventRegistraiton", ERestServiceType.DefaultService);
        }
        
    }
}
