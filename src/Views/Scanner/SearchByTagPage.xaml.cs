/*
 * A popup page hands its program view model to a SearchByTagViewModel once that becomes its
 * binding context. It also resizes its spacing when sizes change: on iOS it handles the page's own
 * SizeChanged and sets Padding, and on other platforms it handles the content view's SizeChanged
 * and sets innerContent's Margin. UserAnimation replaces the popup animation with 250 ms fades.
 */
using RenreLia.Resources;
using RenreLia.ViewModel.Programme;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Services;
using ZXing.Net.Mobile.Forms;

namespace RenreLia.Views.Scanner
{
    public partial class SearchByTagPage : PopupPage
    {
        private ProgramViewModel _programViewModel;
        private int space;

        public SearchByTagPage(ProgramViewModel programViewModel)
        {
            _programViewModel = programViewModel;

            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                SizeChanged += SearchByTagPage_SizeChanged;
            }

            Animation = new UserAnimation();

            InitializeComponent();



            // This subscription comes after InitializeComponent because that call is what assigns
            // the XAML-named content field.
            if (Xamarin.Forms.Device.RuntimePlatform != Xamarin.Forms.Device.iOS)
            {
                content.SizeChanged += Content_SizeChanged;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The handoff runs on every binding context change, and any other context type is left
            // untouched.
            if (BindingContext is SearchByTagViewModel)
            {
                (BindingContext as SearchByTagViewModel).ProgrammeViewModel = _programViewModel;
            }
        }

        private void Content_SizeChanged(object sender, EventArgs e)
        {
            // Short content gets fixed margins; otherwise the margin centres a 400-unit block,
            // e.g. Height 800 gives floor(400 / 2) = 200.
            if (content.Height < (this.Height * 0.7))
            {
                innerContent.Margin = new Thickness(50, 15, 50, 10);
            }
            else
            {
                var space = (int)Math.Floor((this.Height - 400) / 2);
                innerContent.Margin = new Thickness(50, space, 50, space);
            }

            ForceLayout();
        }

        private void SearchByTagPage_SizeChanged(object sender, System.EventArgs e)
        {
            SearchByTagPage page = sender as SearchByTagPage;

            // Page heights of 405 or less get fixed padding; above that, e.g. height 900 gives
            // space = floor(500 / 2) = 250.
            if (page.Height <= 405)
            {
                page.Padding = new Thickness(50, 5, 50, -100);
            }
            else
            {
                space = (int)Math.Floor((page.Height - 400) / 2);
                page.Padding = new Thickness(50, space, 50, space);
            }

            page.ForceLayout();
        }
    }

    class UserAnimation : IPopupAnimation
    {
        public void Preparing(View content, PopupPage page)
        {
            // Starting at opacity 0 lets Appearing's FadeTo(1) show a visible fade-in.
            content.Opacity = 0;
        }

        public void Disposing(View content, PopupPage page) { }

        public async Task Appearing(View content, PopupPage page)
        {
            await content.FadeTo(1, 250);
        }

        public async Task Disappearing(View content, PopupPage page)
        {
            await content.FadeTo(0, 250);
        }
    }
}
