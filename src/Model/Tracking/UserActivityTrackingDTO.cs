/*
 * Records one user activity of a given type and time, with optional seminar, exhibitor, speaker or
 * event-info ids.
 */
using System;

namespace RenreLia.Model.Tracking
{
    public class UserActivityTrackingDTO
    {
        public ETrackingTypeDTO Type { get; set; }
        public DateTime ActivityDate { get; set; }
        public Guid? SeminarId { get; set; }
        public Guid? ExhibitorId { get; set; }
        public virtual Guid? SpeakerId { get; set; }
        public virtual int? EventInfoId { get; set; }
    }
}
