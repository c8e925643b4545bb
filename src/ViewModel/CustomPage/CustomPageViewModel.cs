/*
 * Builds the HTML source for a custom page. InitViewModel uses content passed earlier through
 * SetHtmlContent, or reads it from a local setting when none was set. It then wraps that content
 * in a fixed HTML shell and announces Content. SetHtmlContent must be called before InitViewModel
 * for its content to be used.
 */
using System.Threading.Tasks;
using RenreLia.Interfaces;
using RenreLia.Model.Configuration;
using Xamarin.Forms;

namespace RenreLia.ViewModel.CustomPage
{
    public class CustomPageViewModel : BaseViewModel
    {
        private readonly IConfigurationService _configurationService;

        public HtmlWebViewSource Content { get; set; }

        private string HtmlContent { get; set; }

        public CustomPageViewModel(IConfigurationService configurationService,
            ISessionManager sessionManager) :
            base(configurationService, sessionManager)
        {
            _configurationService = configurationService;
        }

        protected override async Task InitViewModel()
        {
            // An empty string passed to SetHtmlContent also falls back to the stored setting.
            if (string.IsNullOrEmpty(HtmlContent))
            {
                HtmlContent = await _configurationService.GetLocalSettingValue<string>(ESettingType.CustomPageContent);
            }
            Content = new HtmlWebViewSource
            {
                Html = $@"
            <html>
            <head>
			<style>
			* {{
				font-family:Arial;
			}}
			</style>
            <meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=1' />
            </head>
            <body> 
            <dl>
            {HtmlContent}
            </dl>
            </body>
            </html>
            "
            };

            // Content has a plain setter, so this call is what makes bound web views reload.
            OnPropertyChanged(nameof(Content));
        }

        public void SetHtmlContent(string htmlContent)
        {
            HtmlContent = htmlContent;
        }
    }
}
