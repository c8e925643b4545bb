/*
 * Stores one setting's text value in SQLite, keyed by setting type id.
 */
using SQLite;

namespace RenreLia.Model.Configuration
{
    [Table("SettingValue")]
    public class SettingValueDTO
    {
        [PrimaryKey]
        public int SettingTypeId { get; set; }
        public string Value { get; set; }
    }
}
