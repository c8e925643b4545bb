/*
 * Builds its button in code and ties it to the footer's own bindable properties, so a page sets
 * Text, Source and Command on the footer and the button follows every change.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.Infrastructure.CustomControls
{
    /// <summary>
    /// A page footer holding one button with an icon (Source) and a caption (Text) that runs
    /// Command.
    /// </summary>
    public class FooterWithButton : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(FooterWithButton));

        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(FooterWithButton));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(FooterWithButton));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public FooterWithButton()
        {
            // Dynamic resources are looked up by key and re-applied whenever the resource changes;
            // the key must exist in the app's resources for a colour to show.
            SetDynamicResource(BackgroundColorProperty, "FooterGreyColor");
            Padding = new Thickness(15, 10);

            var button = new Button();
            button.SetDynamicResource(BackgroundColorProperty, "SecondaryBackgroundColor");
            button.SetDynamicResource(Button.TextColorProperty, "SecondaryTextColor");
            // source: this makes the bindings read the footer itself, not its BindingContext,
            // which callers bind to the view model.
            button.SetBinding(Button.TextProperty, new Binding(nameof(Text), source: this));
            button.SetBinding(Button.ImageSourceProperty, new Binding(nameof(Source), source: this));
            button.SetBinding(Button.CommandProperty, new Binding(nameof(Command), source: this));
            Content = button;
        }
    }
}
