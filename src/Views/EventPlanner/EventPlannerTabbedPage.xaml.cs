/*
 * A tabbed page whose tabs and content are defined in its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.EventPlanner
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventPlannerTabbedPage : TabbedPage
    {
        public EventPlannerTabbedPage()
        {
            // Builds the tabs declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
