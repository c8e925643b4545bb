// Stands in for CarouselView.FormsPlugin: a carousel that shows the item at Position through its ItemTemplate.
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl), null, propertyChanged: OnShownItemChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl), null, propertyChanged: OnShownItemChanged);

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay, propertyChanged: OnShownItemChanged);

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public int Position
        {
            get { return (int)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        /// <summary>
        /// Each change of ItemsSource, ItemTemplate or Position rebuilds the single view for the
        /// item at Position from the template, where the plugin lays its items out in a native
        /// swipeable pager.
        /// </summary>
        private static void OnShownItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselViewControl)bindable;
            var count = carousel.ItemsSource?.GetCount() ?? 0;
            if (count > 0 && carousel.Position >= count)
            {
                // The list shrank under the position: the last item is shown, and the position says so.
                carousel.Position = count - 1;
                return;
            }

            var item = carousel.ItemsSource?.Cast<object>().ElementAtOrDefault(carousel.Position);
            if (item == null || carousel.ItemTemplate == null)
            {
                carousel.Content = null;
                return;
            }

            var template = carousel.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, carousel) : carousel.ItemTemplate;
            var view = (View)template.CreateContent();
            view.BindingContext = item;
            carousel.Content = view;
        }
    }

    public static class EnumerableExtensions
    {
        public static int GetCount(this IEnumerable source) => source.Cast<object>().Count();
    }
}
