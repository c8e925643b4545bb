/*
 * Lists the exhibitors for content collection and handles a barcode scanned at an exhibitor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Model.Authentication;
using System;
using RenreLia.Model.ContentCollect;
using RenreLia.Model;

namespace RenreLia.Interfaces
{
    public interface IContentCollectService
    {
        Task<List<ContentCollectExhibitorDTO>> GetContentCollectExhibitorDTO();
        Task ScanExhibitor(string barcode);
    }
}
