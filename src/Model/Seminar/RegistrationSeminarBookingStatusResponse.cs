/*
 * Reply saying whether the registration already holds a booking and whether the seminar is full.
 */
namespace RenreLia.Model.Seminar
{
    public class RegistrationSeminarBookingStatusResponse
    {
        public bool SeminarBookingExistForRegistration { get; set; }

        public bool SeminarFullyBooked { get; set; }
    }
}
