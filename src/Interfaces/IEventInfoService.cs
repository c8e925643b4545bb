/*
 * Event information that syncs through IOfflineService and is read back from the local database.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model.EventInfo;

namespace RenreLia.Interfaces
{
    public interface IEventInfoService : IOfflineService
    {
        Task<List<EventInfoDTO>> GetDbEventInfos();
    }
}
