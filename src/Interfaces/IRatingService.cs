/*
 * Submits an int rating and description for an entity under an event registration, returning a
 * bool.
 */
using RenreLia.Model.Rating;
using System;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface IRatingService
    {
        Task<bool> SaveRating(System.Guid eventRegistrationId, IRateableEntity entity, ERateType rateType, int value, string description);
    }
}
