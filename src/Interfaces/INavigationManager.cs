/*
 * Navigation access: the navigation stack, the current, main and parent pages, replacing the
 * detail or main page, refreshing the parent and removing the previous page from the stack.
 */
using System;
using System.Threading.Tasks;
using RenreLia.ViewModel;
using RenreLia.Views;
using Xamarin.Forms;

namespace RenreLia.Interfaces
{
    public interface INavigationManager
    {
        INavigation Navigation { get; }
        Page CurrentPage { get; }
        Page MainPage { get; }
        Task RefreshParentPage();
        void SetNewDetailPage(Page page,string title="");
        void SetMainPage(MasterPage page);
        void RemovePreviousPageFromNavigationStack();
        Page ParentPage { get; }
    }
}
