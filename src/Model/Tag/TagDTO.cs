/*
 * A tag row with auto-assigned id, name, visibility, order and modified time; Selected is
 * in-memory only and not saved to SQLite.
 */
using System;
using SQLite;

namespace RenreLia.Model.Tag
{
    [Table("Tag")]
    public class TagDTO
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsVisible { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public int Order { get; set; }

        [Ignore]
        public bool Selected { get; set; }
    }
}
