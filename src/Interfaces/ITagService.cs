/*
 * Contract for reading stored tags, extending the IOfflineService contract.
 */
using RenreLia.Model.Tag;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface ITagService : IOfflineService
    {
        Task<List<TagDTO>> GetDbTags();
    }
}
