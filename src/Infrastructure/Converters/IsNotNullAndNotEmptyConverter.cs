using System;
using System.Globalization;
using Xamarin.Forms;

namespace RenreLia.Infrastructure.Converters
{
    /// <summary>
    /// True for a value that is neither null nor an empty string.
    /// </summary>
    public class IsNotNullAndNotEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
