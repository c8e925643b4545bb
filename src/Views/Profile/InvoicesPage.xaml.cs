/*
 * Code-behind for a ContentPage whose content is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoicesPage : ContentPage
    {
        public InvoicesPage()
        {
            // Builds the content declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
