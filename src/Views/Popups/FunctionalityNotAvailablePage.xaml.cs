using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FunctionalityNotAvailablePage : ContentPage
	{
        /// <summary>
        ///  This class is used when there is no internet connection and the user taps a widget New,Schedule or Home.Then this class is opened on the top of any other page.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title">passing title like in case of Schedule and New.</param>
		public FunctionalityNotAvailablePage(string message,string title)
		{
			// Must run first, because it creates the Message label from the XAML. Setting the text
			// before this would hit a null field.
			InitializeComponent ();

            // message like you need an internet connection to perform this action
            Message.Text = message;

            // setting the title as the name of the widget 
            Title = title;


		}
	}
}
