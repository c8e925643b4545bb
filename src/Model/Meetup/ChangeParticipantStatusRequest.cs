/*
 * Request to set one participant's status in a meeting, with an optional message and a location
 * given either by id or by name.
 */
using System;

namespace RenreLia.Model.Meetup
{
    public class ChangeParticipantStatusRequest
    {
        public Guid MeetingId { get; set; }

        public Guid ParticipantRegistrationId { get; set; }

        public EMeetingParticipantStatus MeetingParticipantStatus { get; set; }         

        public string Message { get; set; }

        public int? MeetingLocationId { get; set; }

        public string MeetingLocation { get; set; }
    }
}
