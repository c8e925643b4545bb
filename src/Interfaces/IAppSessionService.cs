/*
 * Refreshes the app version and returns a flag.
 */
using System;
using System.Threading.Tasks;
using RenreLia.Model.AppSession;

namespace RenreLia.Interfaces
{
    public interface IAppSessionService
    {
        Task<bool> RefreshAppVersion();
    }
}
