/*
 * Registration details of one attendee, including badge, photo and a card question.
 */
using System;

namespace RenreLia.Model.Registrations
{
    public class RegistrationDTO
    {
        public Guid RegistrationId { get; set; }

        public string Forename { get; set; }

        public string Surname { get; set; }

        public string JobTitle { get; set; }

        public string Company { get; set; }

        public string Mobile { get; set; }

        public string Email { get; set; }

        public Guid? PhotoId { get; set; }

        public string BadgeId { get; set; }

        public int BadgeTypeId { get; set; }

        public string BadgeTypeName { get; set; }

        public string RegCode { get; set; }

        /// <summary>
        /// Nulls become empty, so forename A with no surname gives "A " and both missing give a
        /// single space.
        /// </summary>
        public string FullName { get { return (Forename??string.Empty) + " " + (Surname??string.Empty); } }

        public CardQuestionDTO CardQuestion { get; set; }
    }
}
