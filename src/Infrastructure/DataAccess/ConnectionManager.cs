using System;
using System.IO;
using SQLite;

namespace RenreLia.Infrastructure.DataAccess
{
    /// <summary>
    /// One connection to the app's database file in the local data folder.
    /// </summary>
    public static class ConnectionManager
    {
        private static readonly Lazy<SQLiteAsyncConnection> LazyConnection = new Lazy<SQLiteAsyncConnection>(() =>
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "RenreLia");
            Directory.CreateDirectory(folder);
            return new SQLiteAsyncConnection(Path.Combine(folder, "RenreLia.db3"));
        });

        public static SQLiteAsyncConnection Connection => LazyConnection.Value;
    }
}
