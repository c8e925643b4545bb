/*
 * Request to create a meeting with another registration, giving creator, times, location and
 * description.
 */
using System;

namespace RenreLia.Model.Meetup
{
    public class CreateMeetingRequest
    {
        public Guid CreatedBy { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string Location { get; set; }

        public string Description { get; set; }

        public Guid ParticipantRegistrationId { get; set; }
    }
}
