/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Infrastructure.CustomPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoWifiPage : ContentPage
    {
        public NoWifiPage()
        {
            // Builds the controls declared in XAML; they are unavailable before this call.
            InitializeComponent();
        }
    }
}
