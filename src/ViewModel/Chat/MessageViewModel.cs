/*
 * Plain data holder for one chat message: its id, text, sender id and send time.
 */
using System;

namespace RenreLia.ViewModel.Chat
{
    public class MessageViewModel
    {
        public int Id { get; set; }

        public string Content { get; set; }
        public Guid FromUserId { get; set; }
        public DateTime SendDate { get; set; }
    }
}
