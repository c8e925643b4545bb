/*
 * Contract for reading stored venue data groups, extending the IOfflineService contract.
 */
using RenreLia.Model.VenueDataGroup;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface IVenueDataGroupService : IOfflineService
    {
        Task<List<VenueDataGroupDTO>> GetDbVenueDataGroups();
    }
}
