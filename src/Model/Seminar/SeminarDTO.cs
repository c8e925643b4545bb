/*
 * Observable seminar model whose display strings are computed from its start and end dates and
 * theatre name. The computed strings are read-only and marked Ignore, so they add no columns. The
 * speaker and tag lists match the shape of the SeminarSpeaker and SeminarTag link rows, and
 * Profile matches a Seminar_Profile row keyed by SeminarId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmHelpers;
using SQLite;

namespace RenreLia.Model.Seminar
{
	/// <summary>
	/// Seminar row cached in SQLite. Speakers, Tags and Profile are [Ignore]d, so they are empty
	/// after a load until filled separately; SpeakersIds reads the filled Speakers.
	/// </summary>
	[Table("Seminar")]
    public class SeminarDTO : ObservableObject
	{
        [PrimaryKey]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string TrackName { get; set; }

        public Guid TrackId { get; set; }

        public Guid EventId { get; set; }

        public string TheatreName { get; set; }

        public Guid TheatreId { get; set; }

        public string Description { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public bool IsVisible { get; set; }

        [Ignore]
        public List<SeminarSpeakerDTO> Speakers { get; set; }

        [Ignore]
        public List<SeminarTagDTO> Tags { get; set; }

        /// <summary>
        /// Speakers must be set before this is read, since Select over a null list throws; each
        /// read builds a new list.
        /// </summary>
        [Ignore]
        public List<Guid> SpeakersIds => Speakers.Select(s => s.SpeakerId).ToList();

        /// <summary>
        /// HH is the 24-hour clock, so 14:05 to 15:30 in Hall A reads "14:05 - 15:30, Hall A".
        /// </summary>
        [Ignore]
        public string SeminarTimeAndTheatreName
        {
            get
            {
                return string.Format("{0:HH\\:mm} - {1:HH\\:mm}, {2}", StartDate, EndDate, TheatreName);
            }
        }

        [Ignore]
        public string SeminarStartTime
        {
            get
            {
                // The same 24-hour format on its own, so a 9 o'clock start reads "09:00".
                return string.Format("{0:HH\\:mm}", StartDate);
            }
        }

        [Ignore]
        public string SeminarEndTime
        {
            get
            {
                return string.Format("{0:HH\\:mm}", EndDate);
            }
        }

        [Ignore]
        public SeminarProfile Profile { get; set; }

        public int VenueId { get; set; }

        public string DataGroupIds { get; set; }

        public string SeminarBookingUrl { get; set; }

        public bool IsSponsored { get; set; }
    }
}
