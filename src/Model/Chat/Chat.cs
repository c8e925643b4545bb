/*
 * One chat with a recipient, holding its ids, user, recipient name and version; Id is written to
 * and read from JSON as "id".
 */
using System;
using Newtonsoft.Json;

namespace RenreLia.Model.Chat
{
    public class Chat
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        public int ChatId { get; set; }
        public Guid UserId { get; set; }
        public string RecipientName { get; set; }
        public string Version { get; set; }
    }
}
