/*
 * A rating popup for a rateable entity. The rate type, entity and initial rating given to the
 * constructor are copied into a RatePageViewModel once it becomes the binding context. Layout is
 * adjusted when sizes change, and the popup fades in and out through UserAnimation.
 */
using System;
using System.Threading.Tasks;
using RenreLia.Model.Rating;
using RenreLia.ViewModel.Rating;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace RenreLia
{
    /// <summary>
    /// View allowing to rate attendees and stand-staff
    /// This view is a pop-up
    /// </summary>
    public partial class RatePage : PopupPage
    {
        private readonly IRateableEntity _entity;
        private readonly ERateType _rateType;
        private readonly int _rating;
        public RatePage(ERateType rateType, IRateableEntity entity, int rating)
        {
            _rateType = rateType;
            _entity = entity;
            _rating = rating;

            // On iOS the page's own size drives the padding. Other platforms watch the content
            // view, which only exists after InitializeComponent.
            if (Device.RuntimePlatform == Device.iOS)
                SizeChanged += RatePage_SizeChanged;

            Animation = new UserAnimation();

            InitializeComponent();

            if (Device.RuntimePlatform != Device.iOS)
                content.SizeChanged += Content_SizeChanged;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            var bindingContext = BindingContext as RatePageViewModel;

            if (bindingContext != null)
            {
                bindingContext.Rating = _rating;
                bindingContext.Entity = _entity;
                bindingContext.RateType = _rateType;
            }
        }

        private void Content_SizeChanged(object sender, EventArgs e)
        {
            // Content shorter than 70% of the page keeps a fixed margin. Otherwise the height
            // beyond 500 is split evenly as the vertical margin, e.g. a height of 800 gives (800 -
            // 500) / 2 = 150 above and below.
            if (content.Height < Height * 0.7)
                innerContent.Margin = new Thickness(30, 15, 30, 10);
            else
            {
                var space = (int)Math.Floor((Height - 500) / 2);
                innerContent.Margin = new Thickness(30, space, 30, space);
            }
            ForceLayout();
        }

        private int space;
        private void RatePage_SizeChanged(object sender, EventArgs e)
        {
            var popupPage = sender as RatePage;
            // Pages up to 405 high get a small top padding and a negative bottom padding. Taller
            // ones split the height beyond 500 evenly, e.g. 700 gives 100 above and below.
            if (popupPage.Height <= 405)
                popupPage.Padding = new Thickness(30, 5, 30, -100);
            else
            {
                space = (int)Math.Floor((popupPage.Height - 500) / 2);
                popupPage.Padding = new Thickness(30, space, 30, space);
            }
            popupPage.ForceLayout();
        }
    }

    internal class UserAnimation : IPopupAnimation
    {
        public void Preparing(View content, PopupPage page)
        {
            // The content starts invisible so that Appearing can fade it in over 250 ms.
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
