/*
 * Reads the offline service's last sync date, then awaits its DownloadRecords with that date, so
 * the download always follows the lookup.
 */
using RenreLia.Interfaces;
using System.Threading.Tasks;

namespace RenreLia.Services
{
    public class OfflineSyncManager : IOfflineSyncManager
    {
        public async Task SyncEntities(IOfflineService offlineService)
        {
            var lastSyncDate = await offlineService.GetLastSyncDate();
            await offlineService.DownloadRecords(lastSyncDate);
        }
    }
}
