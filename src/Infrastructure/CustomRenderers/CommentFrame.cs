using Xamarin.Forms;

namespace RenreLia.Infrastructure.CustomRenderers
{
    /// <summary>
    /// A comment bubble: a frame whose corners each have their own radius
    /// (CornerRadius="15,15,0,15": top left, top right, bottom left, bottom right).
    /// </summary>
    public class CommentFrame : Frame
    {
        public static new readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(CommentFrame), new CornerRadius(0));

        public new CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
    }
}
