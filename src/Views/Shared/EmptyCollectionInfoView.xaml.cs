/*
 * Code-behind for a XAML-defined content view that only loads its build-time-compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Shared
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EmptyCollectionInfoView : ContentView
	{
		public EmptyCollectionInfoView ()
		{
			// Builds the elements declared in the paired XAML; without this call the view stays
			// empty.
			InitializeComponent ();
		}
	}
}
