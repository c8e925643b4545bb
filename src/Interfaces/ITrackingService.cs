/*
 * Records a user activity of a given type, optionally tied to an entity by an int or Guid id.
 */
using RenreLia.Model.Tracking;
using System;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface ITrackingService
    {
        Task SaveUserActivityTracking(ETrackingTypeDTO trackingType);
        Task SaveUserActivityTracking(ETrackingTypeDTO trackingType, int? entityId, Guid? entityGuidId);
    }
}
