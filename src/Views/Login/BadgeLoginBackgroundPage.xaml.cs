/*
 * Page for a badge login. The XAML creates its view model as the binding context, so
 * InitializeComponent must run before the badge id passed in can be handed to it.
 */
using RenreLia.ViewModel.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BadgeLoginBackgroundPage : ContentPage
    {
        public BadgeLoginBackgroundPage(string badgeId)
        {
            InitializeComponent();
            ((BadgeLoginBackgroundViewModel)BindingContext).BadgeId = badgeId;
        }
    }
}
