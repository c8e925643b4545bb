/*
 * Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Poll
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PollNotAvailablePage : ContentPage
    {
        public PollNotAvailablePage ()
		{
			// Without this call the XAML content is never built.
			InitializeComponent ();
        }
    }
}
