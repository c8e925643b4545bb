/*
 * Request booking one seminar for one event registration.
 */
using System;

namespace RenreLia.Model.Seminar
{
    public class SeminarBookingRequest
    {
        public Guid SeminarId { get; set; }

        public Guid EventRegistrationId { get; set; }
    }
}
