/*
 * A tabbed profile page whose title follows the selected tab. The constructor sets a localized
 * "Profile - My Journey" style title and subscribes to CurrentPageChanged, which rewrites it for
 * the user-details and invoices tabs.
 */
using System;
using RenreLia.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Views.Profile
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : TabbedPage
    {
        public ProfilePage()
        {
            InitializeComponent();            
            Title = $"{AppResource.Profile_Title} - {AppResource.MyJourney_Title}";            
            CurrentPageChanged += ProfilePage_CurrentPageChanged;
        }

        private void ProfilePage_CurrentPageChanged(object sender, EventArgs e)
        {
            var page = CurrentPage;
            // Tabs of any other type leave the title as it was, so moving back to such a tab keeps
            // the last title set rather than the constructor's one.
            if (page is FullUserDetailsPage)
            {
                Title = $"{AppResource.Profile_Title} - {AppResource.Global_Edit}";
            }
            else if (page is InvoicesPage)
            {
                Title = $"{AppResource.Profile_Title} - {AppResource.Documents_Title}";
            }
        }
    }
}
