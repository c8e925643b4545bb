using Xamarin.Forms;

namespace RenreLia.Infrastructure.Converters
{
    /// <summary>
    /// A registration's photo; without one the "no photo" picture.
    /// </summary>
    public class ProfilePhotoConverter : ImageConverter
    {
        protected override ImageSource NoImage => ImageSource.FromResource("RenreLia.Images.nophoto.png");
    }
}
