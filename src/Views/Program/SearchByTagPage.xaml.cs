/*
 * Shows a popup page for searching seminars by tag and keeps its layout centred as sizes change.
 * The constructor keeps the program view model, and OnBindingContextChanged hands it to a
 * SearchByTagViewModel binding context. On iOS the whole page's padding follows the page height;
 * elsewhere the margin of the inner content follows the content height. UserAnimation gives the
 * popup a fade in and fade out.
 */
using System;
using System.Runtime.CompilerServices;
using RenreLia.Model.Seminar;
using RenreLia.ViewModel.Programme;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace RenreLia.Views.Program
{
    public partial class SearchByTagPage : PopupPage
    {
        ProgramViewModel _programViewModel;
        public SearchByTagPage(ProgramViewModel programViewModel)
        {
            _programViewModel = programViewModel;
            if (Device.RuntimePlatform == Device.iOS)
            {
                // This handler is attached before InitializeComponent because it reads only the
                // page's own Height and Padding.
                SizeChanged += SearchByTagPage_SizeChanged;
            }
            Animation = new UserAnimation();
            InitializeComponent();

            if(Device.RuntimePlatform != Device.iOS)
            {
                // This is attached only after InitializeComponent, because the named content
                // element is created there.
                this.content.SizeChanged += Content_SizeChanged;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Each time the binding context changes, a new SearchByTagViewModel gets the program
            // view model again.
            if (BindingContext is SearchByTagViewModel)
            {
                (BindingContext as SearchByTagViewModel).ProgrammeViewModel = _programViewModel;
            }
        }
  

        private void Content_SizeChanged(object sender, EventArgs e)
        {

            // If the content is less than 70% of the page height, it gets a fixed small margin.
            if (content.Height < Height * 0.7)
            {
                innerContent.Margin = new Thickness(50, 15, 50, 10);
             
            }
            else
            {
                // Otherwise the vertical margin is half of whatever height exceeds 400; for
                // example, Height 800 gives a margin of 200 top and bottom.
                int space = (int)Math.Floor((Height - 400) / 2);
                innerContent.Margin = new Thickness(50, space, 50, space);
            }
            ForceLayout();
        }


        private int space;
        
        private void SearchByTagPage_SizeChanged(object sender, EventArgs e)
        {
            var popupPage = sender as SearchByTagPage;
            // At 405 or less, the page gets a small top padding and a bottom padding of -100.
            if (popupPage.Height <= 405)
            {
                popupPage.Padding = new Thickness(50, 5, 50, -100);
            }
            else
            {
                // Half of the height above 400 becomes the top and bottom padding; for example,
                // Height 1000 gives 300.
                space = (int)Math.Floor((popupPage.Height - 400) / 2);
                popupPage.Padding = new Thickness(50, space, 50, space);
            }
            popupPage.ForceLayout();
        }
    }

    class UserAnimation : IPopupAnimation
    {
        public void Preparing(View content, PopupPage page)
        {
            // Setting opacity to zero here lets Appearing fade the content up from invisible.
            content.Opacity = 0;
        }
        public void Disposing(View content, PopupPage page)
        {
        }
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
