using Xamarin.Forms;

namespace RenreLia.Views.Chat.CustomCells
{
    /// <summary>
    /// A received message, on the left: its text and send time.
    /// </summary>
    public class IncomingViewCell : ViewCell
    {
        public IncomingViewCell()
        {
            var content = new Label();
            content.SetBinding(Label.TextProperty, "Content");
            var sendDate = new Label { FontSize = 10, TextColor = Color.Gray };
            sendDate.SetBinding(Label.TextProperty, "SendDate");

            View = new Frame
            {
                HasShadow = false,
                Margin = new Thickness(10, 5, 50, 5),
                HorizontalOptions = LayoutOptions.Start,
                Content = new StackLayout { Children = { content, sendDate } }
            };
        }
    }
}
