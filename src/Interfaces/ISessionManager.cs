/*
 * Holds session state for the venue id, event, registration and venue data group; each is written
 * by a Set method and read through a get-only property, alongside a page-refresh flag and logout.
 */
using RenreLia.Model.Events;
using RenreLia.Model.Registrations;
using RenreLia.Model.VenueDataGroup;

namespace RenreLia.Interfaces
{
    public interface ISessionManager
    {
        void SetVenueDetails(int? venueId);
        void SetEventDetails(EventDTO @event);
        void SetRegistrationDetails(RegistrationDTO registration);
        EventDTO Event { get; }
        int? VenueId { get; }
        RegistrationDTO Registration { get; }
        void Logout();
        void SetCurrentVenueDataGroup(VenueDataGroupDTO venueDataGroup);
        VenueDataGroupDTO CurrentVenueDataGroup { get; }
        bool RefreshCurrentPage { get; set; }
    }
}
