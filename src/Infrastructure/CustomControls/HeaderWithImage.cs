/*
 * Builds a fixed layout in code whose image and two labels are bound to the header's own bindable
 * properties, so setting Source, TextBold or TextNormal on the header updates the matching child.
 * Colours come from dynamic resources.
 */
using Xamarin.Forms;

namespace RenreLia.Infrastructure.CustomControls
{
    /// <summary>
    /// A page header: an icon (Source) beside a bold line (TextBold) over a normal one
    /// (TextNormal).
    /// </summary>
    public class HeaderWithImage : ContentView
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(HeaderWithImage));

        public static readonly BindableProperty TextBoldProperty =
            BindableProperty.Create(nameof(TextBold), typeof(string), typeof(HeaderWithImage));

        public static readonly BindableProperty TextNormalProperty =
            BindableProperty.Create(nameof(TextNormal), typeof(string), typeof(HeaderWithImage));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public string TextBold
        {
            get { return (string)GetValue(TextBoldProperty); }
            set { SetValue(TextBoldProperty, value); }
        }

        public string TextNormal
        {
            get { return (string)GetValue(TextNormalProperty); }
            set { SetValue(TextNormalProperty, value); }
        }

        public HeaderWithImage()
        {
            // The header and its labels use the secondary resource keys; a change to those
            // resources recolours them at runtime.
            SetDynamicResource(BackgroundColorProperty, "SecondaryBackgroundColor");
            Padding = new Thickness(15, 10);

            // Width is capped at 40 and AspectFit keeps the icon's proportions within it, so a
            // large image does not push the text aside.
            var image = new Image { Aspect = Aspect.AspectFit, WidthRequest = 40, VerticalOptions = LayoutOptions.Center };
            // Binding with source: this reads the header's property, leaving the header's
            // BindingContext free for the page's view model.
            image.SetBinding(Image.SourceProperty, new Binding(nameof(Source), source: this));

            var boldLabel = new Label { FontAttributes = FontAttributes.Bold };
            boldLabel.SetBinding(Label.TextProperty, new Binding(nameof(TextBold), source: this));
            boldLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryTextColor");

            var normalLabel = new Label();
            normalLabel.SetBinding(Label.TextProperty, new Binding(nameof(TextNormal), source: this));
            normalLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryTextColor");

            // Icon on the left, the two labels stacked with no gap on the right, both centred
            // vertically.
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 15,
                Children =
                {
                    image,
                    new StackLayout
                    {
                        Spacing = 0,
                        VerticalOptions = LayoutOptions.Center,
                        Children = { boldLabel, normalLabel }
                    }
                }
            };
        }
    }
}
