/*
 * Code-behind for a XAML page that only builds its compiled layout, with no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.EventPlanner
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyJourneyPage : ContentPage
    {
        public MyJourneyPage()
        {
            InitializeComponent();
        }
    }
}
