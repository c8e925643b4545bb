/*
 * Holds one attendee's registration and badge details, with a display name built from forename and
 * surname.
 */
using System;
using SQLite;

namespace RenreLia.Model.Attendees
{
    public class AttendeeDTO
    {
        private string _surname;

        public Guid RegistrationId { get; set; }
        public string Forename { get; set; }

        /// <summary>
        /// Reading never yields null: an unset surname reads as empty, so forename Ann with no
        /// surname gives Name "Ann ".
        /// </summary>
        public string Surname
        {
            get
            {
                return _surname ?? string.Empty;
            }
            set
            {
                _surname = value;
            }
        }
        public string Company { get; set; }
        public string JobTitle { get; set; }
        public string BadgeType { get; set; }
        [Ignore]
        public string Name { get { return this.Forename + " " + this.Surname; } }
    }
}
