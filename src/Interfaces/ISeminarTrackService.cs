/*
 * Contract for reading stored seminar tracks, extending the IOfflineService contract.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model.Seminar;

namespace RenreLia.Interfaces
{
    public interface ISeminarTrackService : IOfflineService
    {
        Task<List<SeminarTrackDTO>> GetDbTracks();
    }
}
