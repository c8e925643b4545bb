/*
 * Link row pairing a seminar with a tag id, keyed by its own auto-increment integer.
 */
using SQLite;

namespace RenreLia.Model.Seminar
{
    [Table("SeminarTag")]
    public class SeminarTagDTO
    {
        [PrimaryKey]
        [AutoIncrement]
        public int? Id { get; set; }

        public System.Guid SeminarId { get; set; }

        public int TagId { get; set; }
    }
}
