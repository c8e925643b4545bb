/*
 * Contract for reading stored speakers, extending the IOfflineService contract.
 */
using RenreLia.Model.Speaker;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface ISpeakerService : IOfflineService
    {
        Task<List<SpeakerDTO>> GetDbSpeakers();
    }
}
