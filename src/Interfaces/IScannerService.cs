/*
 * Contract that records one scan of an exhibitor, identified by Guid.
 */
using System;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface IScannerService
    {
        Task SaveScan(Guid exhibitorId);
    }
}
