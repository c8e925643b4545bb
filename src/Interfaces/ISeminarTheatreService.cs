/*
 * Contract for reading stored seminar theatres that also takes on IOfflineService.
 */
using RenreLia.Model.Seminar;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenreLia.Interfaces
{
    public interface ISeminarTheatreService : IOfflineService
    {
        Task<List<SeminarTheatreDTO>> GetDbTheatres();
    }
}
