/*
 * Link row pairing a seminar with a speaker, keyed by its own auto-increment integer.
 */
using SQLite;

namespace RenreLia.Model.Seminar
{
    [Table("SeminarSpeaker")]
    public class SeminarSpeakerDTO
    {
        [PrimaryKey]
        [AutoIncrement]
        public int? Id { get; set; }

        public System.Guid SeminarId { get; set; }

        public System.Guid SpeakerId { get; set; }
    }
}
