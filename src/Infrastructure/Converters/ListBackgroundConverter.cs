using System;
using System.Globalization;
using Xamarin.Forms;

namespace RenreLia.Infrastructure.Converters
{
    /// <summary>
    /// Alternates list rows: an even row index gives ListItemLightColor, an odd one
    /// ListItemDarkColor (both from App.xaml).
    /// </summary>
    public class ListBackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = value is int index && index % 2 == 1 ? "ListItemDarkColor" : "ListItemLightColor";
            return Application.Current.Resources[key];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
