using System;
using System.Globalization;
using RenreLia.Infrastructure.RestApi;
using Unity;
using Xamarin.Forms;

namespace RenreLia.Infrastructure.Converters
{
    /// <summary>
    /// Turns an image id (Guid) into the image served by the REST API; no id gives
    /// NoImage.
    /// </summary>
    public class ImageConverter : IValueConverter
    {
        protected virtual ImageSource NoImage => null;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Guid imageId)
            {
                return ImageSource.FromUri(App.Container.Resolve<IImageUriProvider>().GetUri(imageId));
            }
            return NoImage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
