/*
 * Shows five star images and keeps a two-way bindable integer rating in step with them. Tapping
 * star n sets the rating to n, except the first star, which toggles between 1 and 0. Each rating
 * change redraws the stars and then runs the bound command, if any. The constructor fills the star
 * list before the first redraw, because the redraw indexes into it.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenreLia.Infrastructure.CustomControls
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class StarRatingView : ContentView
    {
        /// <summary>
        /// Stars in order from first to fifth; index i is filled when the rating is greater than i.
        /// </summary>
        private readonly List<Image> _starsImages;

        /// <summary>
        /// Defaults to 1 and is two-way, so taps flow back to the bound source; ratingChanged
        /// redraws the stars on each change.
        /// </summary>
        public static BindableProperty RatingProperty = BindableProperty.Create("Rating", typeof(int), typeof(StarRatingView), 1, BindingMode.TwoWay, null, ratingChanged);

        public static BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(StarRatingView), null, BindingMode.TwoWay);

        public int Rating
        {
            set { SetValue(RatingProperty, value); }
            get { return (int) GetValue(RatingProperty); }
        }

        public ICommand Command
        {
            set { SetValue(CommandProperty, value); }
            get { return (ICommand)GetValue(CommandProperty); }
        }

        public StarRatingView()
        {
            InitializeComponent();

            _starsImages = new List<Image> {img1, img2, img3, img4, img5};
            // Draws the default rating here, because ratingChanged does not run for a property's
            // default value.
            SetNumberOfFilledStars(Rating);

            var tappedToRateTheFifthStarGestureRecognizer = new TapGestureRecognizer();
            tappedToRateTheFifthStarGestureRecognizer.Tapped += (s, e) =>
            {
                // handle the tap
                Rating = 5;
            };

            img5.GestureRecognizers.Add(tappedToRateTheFifthStarGestureRecognizer);

            var tappedToRateTheFourthStarGestureRecognizer = new TapGestureRecognizer();
            tappedToRateTheFourthStarGestureRecognizer.Tapped += (s, e) =>
            {
                // handle the tap
                Rating = 4;
            };

            img4.GestureRecognizers.Add(tappedToRateTheFourthStarGestureRecognizer);

            var tappedToRateTheThirdStarGestureRecognizer = new TapGestureRecognizer();
            tappedToRateTheThirdStarGestureRecognizer.Tapped += (s, e) =>
            {
                // handle the tap
                Rating = 3;
            };

            img3.GestureRecognizers.Add(tappedToRateTheThirdStarGestureRecognizer);

            var tappedToRateTheSecondStarGestureRecognizer = new TapGestureRecognizer();
            tappedToRateTheSecondStarGestureRecognizer.Tapped += (s, e) =>
            {
                // handle the tap
                Rating = 2;
            };

            img2.GestureRecognizers.Add(tappedToRateTheSecondStarGestureRecognizer);

            var tappedToRateTheFirstStarGestureRecognizer = new TapGestureRecognizer();
            tappedToRateTheFirstStarGestureRecognizer.Tapped += (s, e) =>
            {
                // The first star toggles: from 1 it clears to 0, and from 0 or any higher rating
                // it drops to 1. Negative ratings fall through unchanged.
                if (Rating == 0 || Rating > 1)
                    Rating = 1;
                else if (Rating == 1)
                    Rating = 0;
            };

            img1.GestureRecognizers.Add(tappedToRateTheFirstStarGestureRecognizer);
        }
  
        private void SetNumberOfFilledStars(int number)
        {
            // Fills the first number stars and empties the rest; for example, 3 fills img1 to img3
            // and empties img4 and img5. A number above 5 throws an out-of-range exception in this
            // loop, and zero or a negative number leaves every star empty.
            for (int i = 0; i < number; i++)
            {
                _starsImages[i].Source = ImageSource.FromResource("RenreLia.star-filled-48.png");
            }

            for (int i = number; i < _starsImages.Count; i++)
            {
                _starsImages[i].Source = ImageSource.FromResource("RenreLia.star-48.png");
            }
        }

        static void ratingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as StarRatingView;

            if (control == null || !(newValue is int))
                return;

            control.SetNumberOfFilledStars((int)newValue);
            // The command receives a null parameter, so the new rating is only available through
            // Rating or its binding.
            control.Command?.Execute(null);
        }
    }
}
