/*
 * Exhibitor data that syncs through IOfflineService. It covers local exhibitors and products,
 * favourites that can be toggled and downloaded, lookup by id, stand number or group code, and
 * recording whether an exhibitor offer was accepted.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model;
using RenreLia.Model.Exhibitor;

namespace RenreLia.Interfaces
{
    public interface IExhibitorService : IOfflineService
    {
        Task<List<ExhibitorProductDTO>> GetDbExhibitorProducts();
        Task<List<ExhibitorDTO>> GetDbExhibitors();
        Task<IEnumerable<ExhibitorDTO>> GetFavouriteExhibitors();
        Task ChangeExhibitorFavouriteStatus(ExhibitorDTO exhibitor, bool isFavourite = true);
        Task<ExhibitorDTO> GetExhibitorForStand(string standNumber);
        Task DownloadFavouriteExhibitors();
        Task<ExhibitorDTO> GetExhibitor(Guid id);
        Task ChangeExhibitorOfferStatus(Guid id, bool isAccepted);
        Task<ExhibitorDTO> GetExhibitor(string groupCode);
    }
}
