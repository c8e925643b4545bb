/*
 * Turns the locally stored exhibitors into swipeable offer cards and records the user's yes or no
 * on each card. InitViewModel reads the exhibitors once and splits them into pending offers and
 * accepted offers. When online, AfterInitViewModel syncs exhibitors, rebuilds both lists and logs
 * a visit. The swipe-card control drives the swipe commands: Swiping recolours the card while it
 * moves, FinishedDragging restores its resting look, and Swiped stores a right swipe as an
 * accepted offer plus a scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Infrastructure.CustomControls.SwipeCards.Arguments;
using RenreLia.Interfaces;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.Tracking;
using RenreLia.Views.EventOffers;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace RenreLia.ViewModel.EventOffers
{
    public class EventOffersViewModel : BaseViewModel
    {
        private readonly IExhibitorService _exhibitorService;
        private readonly IOfflineSyncManager _offlineSyncManager;
        private readonly ITrackingService _trackingService;
        private readonly IScannerService _scannerService;
        private List<ExhibitorOffer> _exhibitorOffers;
        private List<ExhibitorOffer> _acceptedExhibitorOffers;
        public ICommand SwipingCommand { get; set; }
        public ICommand SwipedRightCommand { get; set; }
        public ICommand SwipedLeftCommand { get; set; }
        public ICommand FinishedDraggingCommand { get; set; }
        public ICommand AcceptedEventOffersCommand { get; }
        public ICommand RefreshEventOffersCommand { get; }

        private readonly INavigationManager _navigationManager;

        public List<ExhibitorOffer> AcceptedExhibitorOffers
        {
            get { return _acceptedExhibitorOffers; }
            set
            {
                _acceptedExhibitorOffers = value;
                OnPropertyChanged("AcceptedExhibitorOffers");
            }
        }

        public List<ExhibitorOffer> ExhibitorOffers
        {
            get { return _exhibitorOffers; }
            set
            {
                _exhibitorOffers = value;
                OnPropertyChanged("ExhibitorOffers");
            }
        }

        /// <summary>
        /// These counters have no notifying setter, so Swiped raises the change itself after each
        /// increment; they count only swipes made during this view model's lifetime.
        /// </summary>
        public int NoOfLikedOffers { get; set; }
        public int NoOfDisLikedOffers { get; set; }
        public EventOffersViewModel(IExhibitorService exhibitorService, IOfflineSyncManager offlineSyncManager,
            IConfigurationService configurationService, ITrackingService trackingService,
            INavigationManager navigationManager, IScannerService scannerService, ISessionManager sessionManager) : base(
            configurationService, sessionManager, true, true)
        {
            _exhibitorService = exhibitorService;
            _offlineSyncManager = offlineSyncManager;
            _trackingService = trackingService;
            _navigationManager = navigationManager;
            _scannerService = scannerService;

            // Left and right swipes share one handler; the lambdas fix the direction, so the
            // control only passes the card's offer.
            SwipingCommand = new Command<SwipingCommandArgs>(Swiping);
            FinishedDraggingCommand = new Command<ExhibitorOffer>(FinishedDragging);
            SwipedLeftCommand = new Command<ExhibitorOffer>(
                (exhibitorOffer)=> Swiped(exhibitorOffer, SwipeDirection.Left)
            );
            SwipedRightCommand = new Command<ExhibitorOffer>(
                (exhibitorOffer) => Swiped(exhibitorOffer, SwipeDirection.Right)
            );

            AcceptedEventOffersCommand = new Command(() => { NavigateTo<AcceptedEventOffersPage>(); });
            RefreshEventOffersCommand = new Command(RefreshEventOffers);
        }

        /// <summary>
        /// Rebuilds only the pending list, using the same filter as InitViewModel, and leaves
        /// AcceptedExhibitorOffers at its last value. Because this is async void, the command
        /// returns before the database read finishes.
        /// </summary>
        public async void RefreshEventOffers()
        {
            var allExhibitors = await _exhibitorService.GetDbExhibitors();

            // An exhibitor has an offer when it has a non-empty description or any photo id. One
            // with an empty description and a null photo id is skipped, as is any offer already
            // accepted.
            ExhibitorOffers = allExhibitors.Where(z => ( !string.IsNullOrEmpty(z.OfferDescription) || z.OfferPhotoId != null) && !z.IsOfferAccepted)
                 .Select((z) => new ExhibitorOffer
                 {
                     ExhibitorId = z.Id,                     
                     Description = z.OfferDescription,
                     ExhibitorName = z.Name,
                     PhotoId = z.OfferPhotoId
                 })
                 .ToList();
        }

        /// <summary>
        /// A left swipe only updates the counter and writes nothing, so that offer shows again on
        /// the next rebuild. A right swipe is stored before its counter moves.
        /// </summary>
        public async void Swiped(ExhibitorOffer exhibitorOffer,SwipeDirection swipeDirection)
        {
            if (swipeDirection == SwipeDirection.Right)
            {
                // The offer is marked accepted first, then a scan of the same exhibitor is saved.
                await _exhibitorService.ChangeExhibitorOfferStatus(exhibitorOffer.ExhibitorId, true);
                await _scannerService.SaveScan(exhibitorOffer.ExhibitorId);
                // The accepted list is not touched here; the offer only appears there after
                // InitViewModel runs again.
                NoOfLikedOffers++;
                OnPropertyChanged("NoOfLikedOffers");
            }
            else
            {
                NoOfDisLikedOffers++;
                OnPropertyChanged("NoOfDisLikedOffers");

            }
        }

        /// <summary>
        /// Sets the same resting look as the below-threshold branch of Swiping.
        /// </summary>
        public void FinishedDragging(ExhibitorOffer exhibitorOffer)
        {
            exhibitorOffer.BackgroundColor = Color.White;
            exhibitorOffer.YesFontBackgroundColor = Color.FromHex("#00baff");
            exhibitorOffer.NoFontBackgroundColor = Color.FromHex("#e82525");
            exhibitorOffer.IsWhite = false;
        }

        public void Swiping(SwipingCommandArgs swipingCommandArgs)
        {
            // The threshold works in both directions. A distance of 72 paints the card in the yes
            // colour and -60 in the no colour, while 30 or -30 falls through and resets the card.
            if (Math.Abs(swipingCommandArgs.CardDistance) > 50f)
            {
                ((ExhibitorOffer)swipingCommandArgs.Item).BackgroundColor =
                    swipingCommandArgs.CardDistance > 0f ? Color.FromHex("#00baff") : Color.FromHex("#e82525");
                ((ExhibitorOffer)swipingCommandArgs.Item).YesFontBackgroundColor = Color.White;
                ((ExhibitorOffer)swipingCommandArgs.Item).NoFontBackgroundColor = Color.White;
                ((ExhibitorOffer)swipingCommandArgs.Item).IsWhite = true;
                // Returning here keeps the reset below from overwriting the highlight.
                return;
            }

            ((ExhibitorOffer)swipingCommandArgs.Item).BackgroundColor = Color.White;
            ((ExhibitorOffer)swipingCommandArgs.Item).YesFontBackgroundColor = Color.FromHex("#00baff");
            ((ExhibitorOffer)swipingCommandArgs.Item).NoFontBackgroundColor = Color.FromHex("#e82525");
            ((ExhibitorOffer)swipingCommandArgs.Item).IsWhite = false;

        }

        /// <summary>
        /// Both lists come from one read, and an exhibitor lands in at most one list, because the
        /// pending list requires IsOfferAccepted to be false.
        /// </summary>
        protected override async Task InitViewModel()
        {
            var allExhibitors = await _exhibitorService.GetDbExhibitors();

            ExhibitorOffers = allExhibitors.Where(z => (!string.IsNullOrEmpty(z.OfferDescription) || z.OfferPhotoId != null) && !z.IsOfferAccepted)
                .Select((z) => new ExhibitorOffer
                {
                    ExhibitorId = z.Id,
                    Description = z.OfferDescription,
                    ExhibitorName = z.Name,
                    PhotoId = z.OfferPhotoId
                })
                .ToList();

            AcceptedExhibitorOffers = allExhibitors.Where(z => z.IsOfferAccepted).Select((z) => new ExhibitorOffer
            {
                ExhibitorId = z.Id,
                Description = z.OfferDescription,
                ExhibitorName = z.Name,
                PhotoId = z.OfferPhotoId
            })
                .ToList();
        }
        protected override async Task AfterInitViewModel()
        {
            // When offline, nothing is synced or tracked, and the lists stay as InitViewModel
            // built them.
            if (CrossConnectivity.Current.IsConnected)
            {
                await _offlineSyncManager.SyncEntities(_exhibitorService);
                // The offer lists are built again from what the sync stored.
                await InitViewModel();
                await _trackingService.SaveUserActivityTracking(ETrackingTypeDTO.EventOffers);
            }
        }

        /// <summary>
        /// The page type needs a parameterless constructor because it is created with new T().
        /// Callers cannot await the push because the method is async void.
        /// </summary>
        private async void NavigateTo<T>() where T : Page, new()
        {
            await _navigationManager.Navigation.PushAsync(new T());
        }
    }
}
