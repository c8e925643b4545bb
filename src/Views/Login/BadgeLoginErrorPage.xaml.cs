/*
 * Page that shows a badge login error. The message passed in is set on the view model the XAML
 * created, so it can only be assigned after InitializeComponent.
 */
using RenreLia.ViewModel.Login;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BadgeLoginErrorPage : ContentPage
    {
        public BadgeLoginErrorPage(string errorMessage)
        {
            InitializeComponent();
            ((BadgeLoginErrorViewModel)BindingContext).ErrorMessage = errorMessage;
        }
    }
}
