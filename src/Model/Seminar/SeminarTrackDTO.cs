/*
 * Seminar track row in the SQLite table SeminarTrack, scoped by venue and data groups.
 */
using System;
using SQLite;

namespace RenreLia.Model.Seminar
{
    [Table("SeminarTrack")]
    public class SeminarTrackDTO
    {
        [PrimaryKey]
        [AutoIncrement]
        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool IsVisible { get; set; }

        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// In-memory selection flag, not stored as a column.
        /// </summary>
        [Ignore]
        public bool Selected { get; set; }

        public int VenueId { get; set; }

        public string DataGroupIds { get; set; }
    }
}
