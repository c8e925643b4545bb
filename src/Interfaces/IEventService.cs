/*
 * Returns the date of the current event.
 */
using RenreLia.Model;
using System;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface IEventService
    {
        Task<DateTime> GetCurrentEventDate();
    }
}
