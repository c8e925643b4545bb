/*
 * Request to edit a registration: contact details keyed by field type, an optional photo id and
 * one card question.
 */
using System;
using System.Collections.Generic;
using RenreLia.Model.ContactBlock;

namespace RenreLia.Model.Registrations
{
    public class EditEventRegistrationRequest
    {
        public Guid Id { get; set; }

        public Dictionary<EContactFieldTypeDTO, string> ContactDetails { get; set; }

        public Guid? RecipientPhotoId { get; set; }

        public CardQuestionDTO CardQuestion { get; set; }
    }
}
