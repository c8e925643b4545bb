/*
 * A user record with an event id, user id and name joined from forename and surname; Id serializes
 * as "id".
 */
using System;
using Newtonsoft.Json;

namespace RenreLia.Model
{
    public class UserQuery : EventEntity
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        public Guid UserId { get; set; }
        public string Forename { get; set; }
        public string Surname { get; set; }
        public string Name { get { return this.Forename + " " + this.Surname; } }
    }
}
