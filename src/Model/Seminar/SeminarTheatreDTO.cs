/*
 * Theatre row in the SQLite table SeminarTheatre, holding venue, display name, visibility and last
 * change time.
 */
using System;
using SQLite;

namespace RenreLia.Model.Seminar
{
    [Table("SeminarTheatre")]
    public class SeminarTheatreDTO
    {
        [PrimaryKey]
        [AutoIncrement]
        public Guid Id { get; set; }

        public int VenueId { get; set; }

        public string Name { get; set; }

        public bool IsVisible { get; set; }

        public DateTime LastModifiedDate { get; set; }
    }
}
