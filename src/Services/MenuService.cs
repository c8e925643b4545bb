/*
 * Keeps a local copy of menu items for the session's venue and refreshes it from the query
 * service. The newest stored LastModifiedDate serves as the sync point: with none, the whole menu
 * is requested, otherwise the date is sent so the request asks only for changes since then.
 * Downloaded items are written one by one through the repository, and reads for display come from
 * local storage in menu order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Interfaces;
using RenreLia.Model.Menu;

namespace RenreLia.Services
{
    public class MenuService : IMenuService, IOfflineService
    {
        private readonly IRestApiClient _restApiClient;
        private readonly IRepository<MenuItemDTO> _menuItemRepository;
        private readonly ISessionManager _sessionManager;

        public MenuService(IRestApiClient restApiClient, IRepository<MenuItemDTO> menuItemRepository, ISessionManager sessionManager)
        {
            _restApiClient = restApiClient;
            _menuItemRepository = menuItemRepository;
            _sessionManager = sessionManager;
        }

        /// <summary>
        /// Returns null when the repository is empty, which is what makes DownloadRecords request
        /// the full menu.
        /// </summary>
        public async Task<DateTime?> GetLastSyncDate()
        {
            return (await _menuItemRepository.GetAll())
                .OrderByDescending(z => z.LastModifiedDate)
                .FirstOrDefault()?
                .LastModifiedDate;
        }

        public async Task DownloadRecords(DateTime? lastSyncDate)
        {
            // The date is formatted with the invariant culture and a fixed pattern down to
            // ten-thousandths of a second, so the query string does not depend on device locale.
            var records = lastSyncDate == null ? await _restApiClient.GetAsync<List<MenuItemDTO>>($"Menu/GetAll?venueId={_sessionManager.VenueId}", ERestServiceType.QueryService) :
                 await _restApiClient.GetAsync<List<MenuItemDTO>>($"Menu/GetAll?venueId={_sessionManager.VenueId}" +$"&lastSyncDate={lastSyncDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffff", CultureInfo.InvariantCulture)}", ERestServiceType.QueryService);

            // Each record is awaited in turn, so items are saved strictly one after another, and
            // an exception stops the loop with the earlier items already stored.
            foreach (var record in records)
            {
                await _menuItemRepository.SaveOrUpdate(record);
            }
        }

        public async Task<List<MenuItemDTO>> GetDbMenuItems()
        {
            var items = await _menuItemRepository.GetAll();
            // Sorted ascending by MenuPosition, so the returned order follows menu position rather
            // than storage order.
            return items.OrderBy(x => x.MenuPosition).ToList();
        }
    }
}
