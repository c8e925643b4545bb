/*
 * One event-information entry kept in SQLite, keyed by Id, with an order number.
 */
using SQLite;
using System;

namespace RenreLia.Model.EventInfo
{
    [Table("EventInfo")]
    public class EventInfoDTO
    {
        [PrimaryKey]
        public int Id { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        public int OrderId { get; set; }
        public DateTime LastModifiedDate { get; set; }
        /// <summary>
        /// New instances start active unless set otherwise.
        /// </summary>
        public bool IsActive { get; set; } = true;
    }
}
