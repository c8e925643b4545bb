/*
 * Menu item row in SQLite with an optional home page grid position and an optional menu position.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace RenreLia.Model.Menu
{
    [Table("MenuItem")]
    public class MenuItemDTO
    {
        /// <summary>
        /// The JSON name menuItemId maps to Id, which is also the SQLite key.
        /// </summary>
        [JsonProperty(PropertyName = "menuItemId")]
        [PrimaryKey]
        public int Id { get; set; }

        public int TypeId { get; set; }

        public int? HomePagePositionRow { get; set; }

        public int? HomePagePositionColumn { get; set; }

        public int? MenuPosition { get; set; }

        public DateTime LastModifiedDate { get; set; }
    }
}
