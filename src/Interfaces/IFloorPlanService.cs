/*
 * Floor plan that syncs offline and is returned as a base64 image string.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using RenreLia.Model.Configuration;
using PCLStorage;

namespace RenreLia.Interfaces
{
    public interface IFloorPlanService : IOfflineService
    {
        Task<string> GetImageBase64();
    }
}
