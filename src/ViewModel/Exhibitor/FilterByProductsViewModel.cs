/*
 * Loads the exhibitor products stored in the local database for a product filter and puts a
 * select-all entry at the top, then raises a change notification so bound views reload.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenreLia.Interfaces;
using RenreLia.Model.Exhibitor;
using RenreLia.Resources;

namespace RenreLia.ViewModel.Exhibitor
{
    public class FilterByProductsViewModel:BaseViewModel
    {
        private readonly IExhibitorService _exhibitorService;

        public List<ExhibitorProductDTO> ExhibitorProducts { get; set; }
        public FilterByProductsViewModel(IConfigurationService configurationService, ISessionManager sessionManager, IExhibitorService exhibitorService) : base(configurationService, sessionManager, false, false)
        {
            _exhibitorService = exhibitorService;
        }

        protected override async Task InitViewModel()
        {
            var defaultItem = new ExhibitorProductDTO();
            defaultItem.Name = AppResource.Global_SelectAll;

            ExhibitorProducts = await _exhibitorService.GetDbExhibitorProducts();
            ExhibitorProducts.Insert(0, defaultItem);

            // ExhibitorProducts is a plain auto-property, so the notification must be raised by
            // hand once the list is filled.
            OnPropertyChanged("ExhibitorProducts");
        }
    }
}
