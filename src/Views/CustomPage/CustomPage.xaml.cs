using RenreLia.ViewModel.CustomPage;
using RenreLia.Views.EventInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.CustomPage
{
	public partial class CustomPage : ContentPage
	{
        string HtmlContent { get; set; }

		public CustomPage ()
		{
			InitializeComponent ();
            // Natigating is the event when the page is changed.
            WebViewContent.Navigating +=CustomPage_Navigating;

		}
        public CustomPage(string htmlContent)
        {
            // Set before InitializeComponent so the content is already there if loading the XAML
            // assigns the binding context.
            HtmlContent = htmlContent;
            InitializeComponent();
            WebViewContent.Navigating += CustomPage_Navigating;

        }

        // OnBinding Context chnaged is used to wait until the binding has be done.
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The html content is passed to the view model only when the page was created with it.
            if(BindingContext is CustomPageViewModel && !string.IsNullOrEmpty(HtmlContent))
            {
                (BindingContext as CustomPageViewModel).SetHtmlContent(HtmlContent);

                
            }


        }


        // On navigatoin to Poll Page. Open Event Info Page
        async void CustomPage_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Matches anywhere in the lowercased URL, so any path or query after it is redirected
            // too.
            if (e.Url.ToLower().Contains("http://pollpage"))
            {
                // Must be set before the await, because the web view reads it when the handler
                // returns at its first await.
                e.Cancel = true;
                await Navigation.PushAsync(new EventInfoPage());
            }
        }
        

    }
}
