/*
 * Finds the page the user is on within the app's root page and drives navigation from it.
 * CurrentPage gives the detail of a master-detail root, or the root itself otherwise, and
 * Navigation, ParentPage and the refresh logic all read that page's stack. The detail-swapping and
 * sidebar members cast the root to MasterDetailPage, so the root must already be one when they are
 * called.
 */
using System;
using System.Threading.Tasks;
using RenreLia.Interfaces;
using RenreLia.ViewModel;
using RenreLia.Views;
using Xamarin.Forms;

namespace RenreLia.Services
{
    public class NavigationManager : INavigationManager
    {
        public INavigation Navigation => CurrentPage.Navigation;

        public Page CurrentPage
        {
            get
            {
                if (Application.Current.MainPage is MasterDetailPage mainPage)
                {
                    return mainPage.Detail;
                }
                else
                {
                    return Application.Current.MainPage;
                }
            }
        }

        public Page MainPage => Application.Current.MainPage;
        public async Task RefreshParentPage()
        {
            int count = CurrentPage.Navigation.NavigationStack.Count;
            if (count >= 2)
            {
                // The parent is the entry just below the top; with three pages stacked, count - 2
                // = 1 picks the second. A tabbed parent is replaced by its selected tab, so the
                // visible tab's view model is refreshed.
                Page parentPage = CurrentPage.Navigation.NavigationStack[count - 2];
                if (parentPage is TabbedPage tabbedPage)
                {
                    parentPage = tabbedPage.CurrentPage;
                }
                // Parents whose binding context is not a BaseViewModel are skipped without
                // refreshing.
                if (parentPage.BindingContext is BaseViewModel parentPageVm)
                {
                    await parentPageVm.OnRefreshRequest();                   
                }
            }
        }

        void SetNewDetailNavigationPage(NavigationPage page)=> ((MasterDetailPage)Application.Current.MainPage).Detail = page;
        bool IsSidebarMenuPresented
        {
            get => ((MasterDetailPage)Application.Current.MainPage).IsPresented;
            set => ((MasterDetailPage)Application.Current.MainPage).IsPresented = value;
        }

        public void SetNewDetailPage(Page page,string title="")
        {
            // The sidebar is closed before the swap, and the page gets a fresh NavigationPage, so
            // it starts its own stack.
            IsSidebarMenuPresented = false;
            var newNavigationDetailPage = new NavigationPage(page);
            SetNewDetailNavigationPage(newNavigationDetailPage);
            Application.Current.MainPage.Title = title;
        }
        public void SetMainPage(MasterPage page)=> Application.Current.MainPage = page;

        public void RemovePreviousPageFromNavigationStack()
        {
            // Needs at least two pages on the stack; with only one, the index is -1 and the lookup
            // throws.
            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
        }

        public Page ParentPage => Navigation.NavigationStack[Navigation.NavigationStack.Count - 2];
    }

}
