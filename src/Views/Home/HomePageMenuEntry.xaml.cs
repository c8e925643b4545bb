/*
 * Stack layout showing one home-page menu item, with the passed view model as its binding context.
 */
using RenreLia.ViewModel.HomePage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Home
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HomePageMenuEntry : StackLayout
	{
        public HomePageMenuEntry(HomePageMenuItemViewModel menuItemViewModel)
        {
            // This is set before InitializeComponent, so XAML bindings have their source as soon
            // as they are created.
            BindingContext = menuItemViewModel;


            InitializeComponent();
		}
	}
}
