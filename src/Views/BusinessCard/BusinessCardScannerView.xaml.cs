/*
 * Content view whose layout comes entirely from compiled XAML; it adds no code of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.BusinessCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusinessCardScannerView : ContentView
	{
		public BusinessCardScannerView ()
		{
			// Builds the XAML-declared children; named elements are null until this runs.
			InitializeComponent ();
		}
	}
}
