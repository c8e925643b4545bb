/*
 * Contract for seminar data that also takes on IOfflineService, covering stored seminars,
 * favourites, single lookups and filling in relations, booking and unbooking, and capacity and
 * booking-limit checks.
 */
using RenreLia.Model.Seminar;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface ISeminarService : IOfflineService
    {
        Task<List<SeminarDTO>> GetDbSeminars();
        /// <summary>
        /// isFavourite defaults to true, so passing only the seminar marks it as a favourite, and
        /// false clears it.
        /// </summary>
        Task ChangeSeminarFavouriteStatus(SeminarDTO seminar, bool isFavourite = true);
        Task<List<SeminarDTO>> GetFavouriteSeminars();
        Task<SeminarDTO> GetSeminar(Guid seminarId);
        Task FillSeminarRelations(SeminarDTO seminar);
        Task AddSeminarBooking(Guid seminarId);
        Task RemoveSeminarBooking(Guid seminarId);
        Task<bool> CheckIfSeminarFullyBooked(Guid seminarId);
        /// <summary>
        /// One call answers two questions: whether this registration already booked the seminar,
        /// and whether the seminar is full.
        /// </summary>
        Task<RegistrationSeminarBookingStatusResponse> CheckIfSeminarBookingExistForEventRegistrationAndIfSeminarIsFullyBooked(Guid seminarId);
        Task<List<EventRegistrationSeminarBookingDTO>> GetAllSeminarBookings();
        Task<bool> CheckIfRegistrationBookingsLimitExceeded();
        Task<List<SimpleSeminarTrackDTO>> GetSeminarTracksToBookBeforeBookingSeminar(Guid seminarId, int seminarPlannerId);
    }
}
