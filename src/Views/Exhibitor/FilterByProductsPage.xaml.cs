using RenreLia.ViewModel.Exhibitor;

namespace RenreLia.Views.Exhibitor
{
    public partial class FilterByProductsPage
    {
        public FilterByProductsPage(ExhibitorViewModel exhibitorViewModel)
        {
            InitializeComponent();

            // Set after InitializeComponent so the chosen product filters the caller's exhibitor
            // view model.
            SingleSelectFilterPage.ParentViewModel = exhibitorViewModel;
        }
    }
}
