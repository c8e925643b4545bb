/*
 * Menu items that sync offline and are read from the local database.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model.Menu;

namespace RenreLia.Interfaces
{
    public interface IMenuService : IOfflineService
    {
        Task<List<MenuItemDTO>> GetDbMenuItems();
    }
}
