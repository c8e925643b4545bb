/*
 * Like the theatre search page, this hands the given ProgramViewModel to SingleSelectFilterPage as
 * ParentViewModel.
 */
using Xamarin.Forms;
using RenreLia.ViewModel.Programme;

namespace RenreLia.Views.Program
{
	public partial class SearchByTrackPage
    {
        public SearchByTrackPage(ProgramViewModel programViewModel)
        {
            InitializeComponent();

            SingleSelectFilterPage.ParentViewModel = programViewModel;
        }
    }
}
