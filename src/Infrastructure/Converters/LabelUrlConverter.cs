/*
 * Splits a text into plain and link spans in one pass over the regex matches, with position
 * marking where the previous match ended.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace RenreLia.Infrastructure.Converters
{
    /// <summary>
    /// Turns a text into a FormattedString in which each web address is an underlined span
    /// that opens the address when tapped.
    /// </summary>
    public class LabelUrlConverter : IValueConverter
    {
        private static readonly Regex UrlRegex = new Regex(@"(https?://|www\.)[^\s<>""]+[^\s<>"".,;:!?)]", RegexOptions.IgnoreCase);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string ?? string.Empty;
            var formattedString = new FormattedString();
            var position = 0;
            foreach (Match match in UrlRegex.Matches(text))
            {
                // Skipped when a match starts right where the last one ended, as at the very start
                // of the text.
                if (match.Index > position)
                {
                    formattedString.Spans.Add(new Span { Text = text.Substring(position, match.Index - position) });
                }

                var url = match.Value.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? "http://" + match.Value : match.Value;
                var urlSpan = new Span
                {
                    Text = match.Value,
                    TextColor = (Color)Application.Current.Resources["LabelUrlColor"],
                    TextDecorations = TextDecorations.Underline
                };
                urlSpan.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() => Xamarin.Forms.Device.OpenUri(new Uri(url)))
                });
                formattedString.Spans.Add(urlSpan);
                position = match.Index + match.Length;
            }
            // Adds any text after the last link; null or empty input gives an empty
            // FormattedString.
            if (position < text.Length)
            {
                formattedString.Spans.Add(new Span { Text = text.Substring(position) });
            }
            return formattedString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
