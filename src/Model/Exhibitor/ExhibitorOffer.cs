/*
 * View model for one exhibitor offer card with yes and no choices. The constructor starts with a
 * white card, a blue yes colour and a red no colour. Setting any colour raises that property's
 * change notice so bound views repaint. IsWhite switches both icons between a white image set and
 * a coloured set, and ShortDescription trims long text for the card.
 */
using MvvmHelpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenreLia.Model.Exhibitor
{
    public class ExhibitorOffer : ObservableObject
    {
        public ExhibitorOffer()
        {
            BackgroundColor = Color.White;
            YesFontBackgroundColor = Color.FromHex("#00baff");
            NoFontBackgroundColor = Color.FromHex("#e82525");
        }

        public System.Guid ExhibitorId { get; set; }

        public System.Guid? PhotoId { get; set; }

        public string Description { get; set; }

        public string ExhibitorName { get; set; }

        /// <summary>
        /// Text over 160 characters is cut to its first 150 plus the suffix, so 200 characters show
        /// as 150 plus the suffix. Text of 160 or fewer characters shows whole, and null gives an
        /// empty string.
        /// </summary>
        public string ShortDescription
        {
            get
            {
                if (Description == null)
                {
                    return "";
                }
                return Description.Length > 160 ? Description.Substring(0, 150) + "... show interest to read more." : Description;
            }
        }

        private bool _isWhite;
        public bool IsWhite
        {
            get => _isWhite;
            set
            {
                // Notifies only on a real change; both icon getters read IsWhite, so both icon
                // properties are raised for bound images to reload.
                if (_isWhite != value)
                {
                    _isWhite = value;
                    OnPropertyChanged(nameof(NoIcon));
                    OnPropertyChanged(nameof(YesIcon));
                }
            }
        }

        /// <summary>
        /// Each read builds a new ImageSource from an embedded resource.
        /// </summary>
        public ImageSource YesIcon
        {
            get => IsWhite
                ? ImageSource.FromResource("RenreLia.Images.EventOffer.yes_white.png")
                : ImageSource.FromResource("RenreLia.Images.EventOffer.yes_blue.png");
        }

        public ImageSource NoIcon
        {
            get => IsWhite
                ? ImageSource.FromResource("RenreLia.Images.EventOffer.no_white.png")
                : ImageSource.FromResource("RenreLia.Images.EventOffer.no_red.png");
        }

        private Color _backgroundColor;
        public Color BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                _backgroundColor = value;
                OnPropertyChanged(nameof(BackgroundColor));
            }
        }

        private Color _yesFontBackgroundColor;
        public Color YesFontBackgroundColor
        {
            get => _yesFontBackgroundColor;
            set
            {
                _yesFontBackgroundColor = value;
                OnPropertyChanged(nameof(YesFontBackgroundColor));
            }
        }

        private Color _noFontBackgroundColor;
        public Color NoFontBackgroundColor
        {
            get => _noFontBackgroundColor;
            set
            {
                _noFontBackgroundColor = value;
                OnPropertyChanged(nameof(NoFontBackgroundColor));
            }
        }
    }
}
