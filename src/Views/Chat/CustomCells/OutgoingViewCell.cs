using Xamarin.Forms;

namespace RenreLia.Views.Chat.CustomCells
{
    /// <summary>
    /// A sent message, on the right: its text and send time.
    /// </summary>
    public class OutgoingViewCell : ViewCell
    {
        public OutgoingViewCell()
        {
            var content = new Label();
            content.SetBinding(Label.TextProperty, "Content");
            var sendDate = new Label { FontSize = 10, TextColor = Color.Gray };
            sendDate.SetBinding(Label.TextProperty, "SendDate");

            View = new Frame
            {
                HasShadow = false,
                Margin = new Thickness(50, 5, 10, 5),
                HorizontalOptions = LayoutOptions.End,
                Content = new StackLayout { Children = { content, sendDate } }
            };
        }
    }
}
