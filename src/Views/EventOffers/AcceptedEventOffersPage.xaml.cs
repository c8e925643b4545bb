/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenreLia.Infrastructure.CustomControls;

namespace RenreLia.Views.EventOffers
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AcceptedEventOffersPage : ContentPage
	{
		public AcceptedEventOffersPage()
		{
			// Builds the controls declared in the XAML.
			InitializeComponent();
		}
	}
}
