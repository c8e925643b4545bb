/*
 * A data set that can sync: its last sync date, and a download given a last sync date.
 */
using System;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface IOfflineService
    {
        Task<DateTime?> GetLastSyncDate();
        Task DownloadRecords(DateTime? lastSyncDate);
    }
}
