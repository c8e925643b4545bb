/*
 * Basic event details: id, date, number of days and name.
 */
using System;

namespace RenreLia.Model.Events
{
    public class EventDTO
    {
        public Guid Id { get; set; }
        public DateTime Date { get; set; }
        public int Days { get; set; }
        public string Name { get; set; }
    }
}
