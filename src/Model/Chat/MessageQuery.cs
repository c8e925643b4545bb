/*
 * Describes one message between a sender and a single recipient, tied to a chat by ChatId.
 */
using System;

namespace RenreLia.Model.Chat
{
    public class MessageQuery
    {
        public string Id { get; set; }
        public Guid FromUserId { get; set; }
        public Guid RecipientUserId { get; set; }
        public string Content { get; set; }
        public int ChatId { get; set; }
    }
}
