/*
 * Backs the rating popup. Submit saves the rating under the current registration's id behind a
 * saving indicator and then closes the popup, while Cancel only closes it. Both commands take the
 * page as their parameter and close it only when it is a RatePage.
 */
using System;
using System.Windows.Input;
using RenreLia.Interfaces;
using MvvmHelpers;
using Xamarin.Forms;

namespace RenreLia.ViewModel.Rating
{
    public class RatePageViewModel : ObservableObject
    {
        private readonly ISessionManager _sessionManager;
        private readonly IRatingService _ratingService;

        private string _description;

        /// <summary>
        /// If SaveRating throws, the using block still disposes the indicator but the popup stays
        /// open. On success the indicator is disposed before the popup is removed.
        /// </summary>
        private async void Submit(object page)
        {
            using(var loader = new CustomActivityIndicator(Resources.AppResource.Global_Saving))
            {
                await loader.Show();

                await _ratingService.SaveRating(_sessionManager.Registration.RegistrationId, Entity, RateType, Rating, Description);
            }

            if (page is RatePage p)
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.RemovePageAsync(p);
            }
        }

        private async void Cancel(object page)
        {
            if (page is RatePage p)
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.RemovePageAsync(p);
            }
        }

        public RatePageViewModel(ISessionManager sessionManager, IRatingService ratingService)
        {
            _sessionManager = sessionManager;
            _ratingService = ratingService;

            CancelCommand = new Command(Cancel);
            SubmitCommand = new Command(Submit);
        }

        public ICommand CancelCommand { get; }

        public ICommand SubmitCommand { get; }

        /// <summary>
        /// Rating, Entity and RateType raise no change notifications, unlike Description, and
        /// Submit reads them as they stand.
        /// </summary>
        public int Rating { get; set; }

        public Model.Rating.IRateableEntity Entity { get; set; }

        public Model.Rating.ERateType RateType { get; set; }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }
    }
}
