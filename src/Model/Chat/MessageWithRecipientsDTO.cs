/*
 * A message from one sender to a list of recipients; ChatId is nullable, so it may name no chat.
 */
using System;
using System.Collections.Generic;

namespace RenreLia.Model.Chat
{
    public class MessageWithRecipientsDTO
    {
        public int? ChatId { get; set; }
        public string Content { get; set; }
        public Guid FromUserId { get; set; }
        public List<Guid> RecipientUserIds { get; set; }
    }
}
