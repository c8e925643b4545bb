/*
 * A single chat message: its id, text, sender and send time.
 */
using System;

namespace RenreLia.Model.Chat
{
    public class MessageDTO
    {
        public int Id { get; set; }
        public string Content { get; set; }
        public Guid FromUserId { get; set; }
        public DateTime SendDate { get; set; }
    }
}
