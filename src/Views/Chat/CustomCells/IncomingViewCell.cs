/*
 * A chat message cell made of two labels bound to Content and SendDate, stacked inside a
 * borderless Frame. The protected constructor takes the margin and horizontal alignment, so a
 * derived cell can reuse the same layout on the other side of the list.
 */
using Xamarin.Forms;

namespace RenreLia.Views.Chat.CustomCells
{
    /// <summary>
    /// A received message, on the left: its text and send time.
    /// </summary>
    public class IncomingViewCell : ViewCell
    {
        /// <summary>
        /// The 50-unit right margin stops a long received message from spanning the whole row.
        /// </summary>
        public IncomingViewCell() : this(new Thickness(10, 5, 50, 5), LayoutOptions.Start)
        {
        }

        protected IncomingViewCell(Thickness margin, LayoutOptions side)
        {
            var content = new Label();
            content.SetBinding(Label.TextProperty, "Content");
            var sendDate = new Label { FontSize = 10, TextColor = Color.Gray };
            sendDate.SetBinding(Label.TextProperty, "SendDate");

            View = new Frame
            {
                HasShadow = false,
                Margin = margin,
                HorizontalOptions = side,
                Content = new StackLayout { Children = { content, sendDate } }
            };
        }
    }
}
