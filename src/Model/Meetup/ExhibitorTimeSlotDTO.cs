/*
 * Bookable exhibitor time slot with a ready-made display label.
 */
using System;
using SQLite;
using RenreLia.Resources;

namespace RenreLia.Model.Meetup
{
    public class ExhibitorTimeSlotDTO
    {
        public int TimeSlotId { get; set; }

        public Guid ExhibitorId { get; set; }

        public int Day { get; set; }

        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }

        public int NoOfAvailableSlots { get; set; }

        /// <summary>
        /// For Day 2 from 9:30 to 10:00 this reads the day word, then "2, 09:30-10:00"; hh here is
        /// the TimeSpan hours field.
        /// </summary>
        [Ignore]
        public string Label { get { return string.Format("{0} {1}, {2:hh\\:mm}-{3:hh\\:mm}", AppResource.Global_Day, Day, StartTime, EndTime); } }
    }
}
