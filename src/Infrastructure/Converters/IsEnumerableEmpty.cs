/*
 * One-way converter answering whether a bound value has no items; ConvertBack throws.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace RenreLia.Infrastructure.Converters
{
    /// <summary>
    /// True for null or a collection without items.
    /// </summary>
    public class IsEnumerableEmpty : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Asks a new enumerator for one item instead of counting; a string is enumerable, so
            // an empty string counts as empty too.
            return !(value is IEnumerable enumerable && enumerable.GetEnumerator().MoveNext());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
