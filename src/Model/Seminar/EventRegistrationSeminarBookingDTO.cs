/*
 * Seminar that a registration has booked: id, name, track, and start and end times.
 */
using System;

namespace RenreLia.Model.Seminar
{
    public class EventRegistrationSeminarBookingDTO
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string TrackName { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
