/*
 * Code-behind for a Xamarin.Forms content page built from compiled XAML.
 */
namespace RenreLia.Views.MyEBadge
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;


	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class MyEBadgePage : ContentPage
    {
		public MyEBadgePage()
		{
            // Builds the controls declared in XAML, so it must run first.
            InitializeComponent ();
		}
	}
}
