using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia
{
    [ContentProperty("Source")]
    /// <summary>
    /// MarkupExtension used to return ImageSource through XAML, because even with binding Xamarin does not notice the property change, so it can't change the image source.
    /// </summary>
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        /// <summary>
        /// Source is an embedded resource name; a null Source yields no image rather than a
        /// resource lookup.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
                return null;

            return ImageSource.FromResource(Source);
        }
    }
}
