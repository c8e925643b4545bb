/*
 * One journey-planner entry with start and end times, a type and an optional meeting status, plus
 * derived flags; the [Ignore] members are not mapped to SQLite columns.
 */
using System;
using Newtonsoft.Json;
using SQLite;
using RenreLia.Model.Meetup;

namespace RenreLia.Model.EventPlanner
{
    public class JourneyPlannerRecord
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int Day { get; set; }

        public EJourneyPlannerType Type { get; set; }

        public Guid Id { get; set; }

        public EMeetingParticipantStatus? Status { get; set; }

        /// <summary>
        /// The escaped colon prints literally, so a start at 14:05 gives "14:05" in 24-hour form.
        /// </summary>
        [Ignore]
        public string JourneyRecordStartTime { get { return string.Format("{0:HH\\:mm}", StartDate); } }

        [Ignore]
        public string JourneyRecordEndTime { get { return string.Format("{0:HH\\:mm}", EndDate); } }

        [Ignore]
        public bool IsSeminar { get { return Type == EJourneyPlannerType.Seminar; } }

        /// <summary>
        /// Each meeting flag needs Type Meeting and the matching Status; a null Status makes all
        /// three false.
        /// </summary>
        [Ignore]
        public bool IsPendingMeeting { get { return Type == EJourneyPlannerType.Meeting && Status == EMeetingParticipantStatus.PENDING; } }

        [Ignore]
        public bool IsCancelledMeeting { get { return Type == EJourneyPlannerType.Meeting && Status == EMeetingParticipantStatus.CANCELLED; } }

        [Ignore]
        public bool IsAcceptedMeeting { get { return Type == EJourneyPlannerType.Meeting && Status == EMeetingParticipantStatus.ACCEPTED; } }

        /// <summary>
        /// Not computed here; whoever builds the list sets IsFirst and IsLast.
        /// </summary>
        [Ignore]
        public bool IsFirst { get; set; }

        [Ignore]
        public bool IsLast { get; set; }
    }
}
