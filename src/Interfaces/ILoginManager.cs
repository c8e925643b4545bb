/*
 * Runs login work that reports progress on the given indicator.
 */
using System;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface ILoginManager
    {
        Task Login(IIndicator indicator);
    }
}
