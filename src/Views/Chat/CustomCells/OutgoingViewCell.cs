using Xamarin.Forms;

namespace RenreLia.Views.Chat.CustomCells
{
    /// <summary>
    /// A sent message, on the right: its text and send time.
    /// </summary>
    public class OutgoingViewCell : IncomingViewCell
    {
        public OutgoingViewCell() : base(new Thickness(50, 5, 10, 5), LayoutOptions.End)
        {
        }
    }
}
