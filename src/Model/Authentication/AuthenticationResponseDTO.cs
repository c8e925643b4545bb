/*
 * Result of signing in: the registration and event found, an optional venue id, and a message.
 */
using RenreLia.Model.Events;
using RenreLia.Model.Registrations;

namespace RenreLia.Model.Authentication
{
    public class AuthenticationResponseDTO
    {
        public RegistrationDTO Registration { get; set; }

        public EventDTO Event { get; set; }

        public int? VenueId { get; set; }

        public string Message { get; set; }
    }
}
