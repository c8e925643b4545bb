/*
 * Runs the sync of one offline service.
 */
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface IOfflineSyncManager
    {
        Task SyncEntities(IOfflineService offlineService);
    }
}
