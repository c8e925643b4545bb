/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Poll
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PollCompletedPage : ContentPage
    {
        public PollCompletedPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
