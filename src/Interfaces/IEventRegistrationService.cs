/*
 * Reads the current event registration, and edits one by id with contact values keyed by field
 * type, a card question and an optional image id.
 */
using RenreLia.Model.ContactBlock;
using RenreLia.Model.Registrations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface IEventRegistrationService
    {
        Task<RegistrationDTO> EditEventRegistration(Guid eventRegistrationId,
            Dictionary<EContactFieldTypeDTO, string> contactDetails, CardQuestionDTO cardQuestion, Guid? imageId = null);
        Task<RegistrationDTO> GetCurrentEventRegistration();
    }
}
