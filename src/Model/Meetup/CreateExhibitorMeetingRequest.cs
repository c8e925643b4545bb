/*
 * Request to book a meeting with an exhibitor in a chosen time slot, giving times, location and
 * description.
 */
using System;

namespace RenreLia.Model.Meetup
{
    public class CreateExhibitorMeetingRequest
    {
        public Guid CreatedBy { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string Location { get; set; }

        public string Description { get; set; }

        public Guid ExhibitorId { get; set; }

        public int TimeSlotId { get; set; }
    }
}
