/*
 * Fetches every attendee as a list of transfer objects.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model.Attendees;

namespace RenreLia.Interfaces
{
    public interface IAttendeeService
    {
        Task<List<AttendeeDTO>> GetAllAttendees();
    }
}
