/*
 * A venue's data group, stored as the current one in SQLite; JSON's dataGroupId fills Id, which is
 * also the primary key.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace RenreLia.Model.VenueDataGroup
{
    [Table("CurrentVenueDataGroup")]
    public class VenueDataGroupDTO
    {
        [JsonProperty(PropertyName = "dataGroupId")]
        [PrimaryKey]
        public int Id { get; set; }

        public int VenueId { get; set; }

        public string Name { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public int Order { get; set; }
    }
}
