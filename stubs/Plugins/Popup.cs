// Stands in for Rg.Plugins.Popup: popup pages and the stack of popups shown over the page on screen.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        public IPopupAnimation Animation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Interfaces.Animations
{
    public interface IPopupAnimation
    {
        void Preparing(View content, PopupPage page);

        void Disposing(View content, PopupPage page);

        Task Appearing(View content, PopupPage page);

        Task Disappearing(View content, PopupPage page);
    }
}

namespace Rg.Plugins.Popup.Events
{
    public class PopupNavigationEventArgs : EventArgs
    {
        public PopupNavigationEventArgs(PopupPage page)
        {
            Page = page;
        }

        public PopupPage Page { get; }
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        event EventHandler<PopupNavigationEventArgs> Pushed;

        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImplementation();

        public static Task PushAsync(PopupPage page, bool animate = true) => Instance.PushAsync(page, animate);

        public static Task PopAsync(bool animate = true) => Instance.PopAsync(animate);

        public static Task RemovePageAsync(PopupPage page, bool animate = true) => Instance.RemovePageAsync(page, animate);
    }

    /// <summary>
    /// Keeps the popups on screen, last pushed on top. A popup shown gets its Appearing, one taken
    /// away its Disappearing, as the platform's popup renderer would send them.
    /// </summary>
    internal class PopupNavigationImplementation : IPopupNavigation
    {
        private readonly List<PopupPage> _popupStack = new List<PopupPage>();

        public event EventHandler<PopupNavigationEventArgs> Pushed;

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (_popupStack)
                {
                    return _popupStack.ToArray();
                }
            }
        }

        /// <summary>
        /// The animate flag and the page's Animation are ignored, so the popup shows and leaves at
        /// once without the plugin's animation calls.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (_popupStack)
            {
                // A page already on the stack is skipped here, where the plugin throws
                // InvalidOperationException.
                if (_popupStack.Contains(page))
                    return Task.CompletedTask;
                _popupStack.Add(page);
            }

            // A shown popup belongs to the application, so App.xaml's resources and styles reach it.
            page.Parent = Application.Current;
            page.SendAppearing();
            Pushed?.Invoke(this, new PopupNavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage page;
            lock (_popupStack)
            {
                // An empty stack returns quietly, where the plugin throws
                // IndexOutOfRangeException.
                if (_popupStack.Count == 0)
                    return Task.CompletedTask;
                page = _popupStack[_popupStack.Count - 1];
            }

            return RemovePageAsync(page, animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            lock (_popupStack)
            {
                // A page not on the stack returns quietly, where the plugin throws
                // InvalidOperationException.
                if (!_popupStack.Remove(page))
                    return Task.CompletedTask;
            }

            page.SendDisappearing();
            page.Parent = null;
            return Task.CompletedTask;
        }
    }
}
