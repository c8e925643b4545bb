/*
 * Code-behind for a XAML page; its only behavior is building its markup-defined content when
 * constructed.
 */
using RenreLia.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Attendees
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FunctionalityNotAvailablePage : ContentPage
    {
        public FunctionalityNotAvailablePage()
        {
            // Builds the controls declared in the page's compiled XAML; named elements stay null
            // before this call.
            InitializeComponent();
        }
    }
}
