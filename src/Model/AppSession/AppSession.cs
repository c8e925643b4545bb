using SQLite;
using System;

namespace RenreLia.Model.AppSession
{
    [Table("AppSession")]
    public class AppSession
    {
        /// <summary>
        /// Row id assigned by SQLite; RenreLiaId is the stored identifier.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public Guid RenreLiaId { get; set; }
    }
}
