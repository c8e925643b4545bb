/*
 * Contract that fetches the list of recorded scans asynchronously.
 */
using RenreLia.Model.Scan;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface IScanService
    {
        Task<List<Scan>> GetScans();
    }
}
