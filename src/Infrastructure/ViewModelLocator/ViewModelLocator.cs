/*
 * Exposes one static read-only property per view model, each resolving that type from a Unity
 * container handed in at startup. Every read calls Resolve again, so whether two reads return the
 * same object depends on how the type is registered. Unregistered concrete classes are built
 * fresh, with their constructor parameters resolved from the same container. No property works
 * until InitializeViewModelLocator has run.
 */
using RenreLia.ViewModel.Attendees;
using RenreLia.ViewModel.BusinessCard;
using RenreLia.ViewModel.ChangeEvent;
using RenreLia.ViewModel.CustomControls;
using RenreLia.ViewModel.CustomPage;
using RenreLia.ViewModel.Exhibitor;
using RenreLia.ViewModel.HomePage;
using RenreLia.ViewModel.Login;
using RenreLia.ViewModel.Meetup;
using RenreLia.ViewModel.Meetup.VisitorToExhibitor;
using RenreLia.ViewModel.Meetup.VisitorToVisitor;
using RenreLia.ViewModel.Poll;
using RenreLia.ViewModel.Menu;
using RenreLia.ViewModel.MyEBadge;
using RenreLia.ViewModel.MyJourney;
using RenreLia.ViewModel.ContentCollect;
using RenreLia.ViewModel.Programme;
using RenreLia.ViewModel.Speaker;
using RenreLia.ViewModel.PushNotification;
using RenreLia.ViewModel.Rating;
using RenreLia.ViewModel.Profile;
using RenreLia.ViewModel.Favourite;
using RenreLia.ViewModel.Community;
using RenreLia.ViewModel.EventInfo;
using RenreLia.ViewModel.EventOffers;
using RenreLia.ViewModel.EventPlanner;
using RenreLia.ViewModel.EventContextSelection;
using RenreLia.ViewModel.FloorPlan;
using RenreLia.ViewModel.QA;
using Unity;

namespace RenreLia.Infrastructure.ViewModelLocator
{
    /// <summary>
    /// The class has only static members, so any instance of it carries no state of its own.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Shared by every property and null until initialized, so reading any property before that
        /// throws NullReferenceException.
        /// </summary>
        static IUnityContainer _unityContainer;

        /// <summary>
        /// Must run before the first property read. Calling it again swaps the container: later
        /// reads resolve from the new one, while view models already handed out keep what they were
        /// built with.
        /// </summary>
        public static void InitializeViewModelLocator(IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer;
        }

        public static LoginRegistrationViewModel LoginRegistrationViewModel
        {
            // If this type or any of its constructor dependencies cannot be built, Resolve throws,
            // and the exception surfaces from this getter.
            get { return _unityContainer.Resolve<LoginRegistrationViewModel>(); }
        }

        public static ExhibitorViewModel ExhibitorViewModel
        {
            get { return _unityContainer.Resolve<ExhibitorViewModel>(); }
        }

        public static ProgramViewModel ProgramViewModel
        {
            get { return _unityContainer.Resolve<ProgramViewModel>(); }
        }

        public static SpeakerViewModel SpeakerViewModel
        {
            get { return _unityContainer.Resolve<SpeakerViewModel>(); }
        }

        public static EventInfoViewModel EventInfoViewModel
        {
            get { return _unityContainer.Resolve<EventInfoViewModel>(); }
        }

        public static FloorPlanViewModel FloorPlanViewModel
        {
            get { return _unityContainer.Resolve<FloorPlanViewModel>(); }
        }

        public static ExhibitorDetailsViewModel ExhibitorDetailsViewModel
        {
            get { return _unityContainer.Resolve<ExhibitorDetailsViewModel>(); }
        }

        public static SeminarDetailsViewModel SeminarDetailsViewModel
        {
            get { return _unityContainer.Resolve<SeminarDetailsViewModel>(); }
        }

        public static HomePageViewModel HomePageViewModel
        {
            get { return _unityContainer.Resolve<HomePageViewModel>(); }
        }

        public static FullUserDetailsViewModel FullUserDetailsViewModel
        {
            get { return _unityContainer.Resolve<FullUserDetailsViewModel>(); }
        }

        public static RatePageViewModel RatePageViewModel
        {
            get { return _unityContainer.Resolve<RatePageViewModel>(); }
        }

        public static SponsorBannerViewModel SponsorBannerViewModel
        {
            get { return _unityContainer.Resolve<SponsorBannerViewModel>(); }
        }

        public static EventNameOnHomePageViewModel EventNameOnHomePageViewModel
        {
            get { return _unityContainer.Resolve<EventNameOnHomePageViewModel>(); }
        }

        public static BusinessCardViewModel BusinessCardViewModel
        {
            get { return _unityContainer.Resolve<BusinessCardViewModel>(); }
        }

        public static SpeakerDetailsViewModel SpeakerDetailsViewModel
        {
            get { return _unityContainer.Resolve<SpeakerDetailsViewModel>(); }
        }

        public static PushNotificationViewModel PushNotificationViewModel
        {
            get { return _unityContainer.Resolve<PushNotificationViewModel>(); }
        }

        public static InvoiceViewModel InvoiceViewModel
        {
            get { return _unityContainer.Resolve<InvoiceViewModel>(); }
        }

        public static MyEBadgeViewModel MyEBadgeViewModel
        {
            // Nothing is cached here. A page that reads this property twice, for instance from two
            // bindings, may get two separate view models unless the type is registered with a
            // shared lifetime.
            get { return _unityContainer.Resolve<MyEBadgeViewModel>(); }
        }

        public static MeetupViewModel MeetupViewModel
        {
            get { return _unityContainer.Resolve<MeetupViewModel>(); }
        }

        public static MyJourneyViewModel MyJourneyViewModel
        {
            get { return _unityContainer.Resolve<MyJourneyViewModel>(); }
        }

        public static FavouriteSeminarsViewModel FavouriteSeminarsViewModel
        {
            get { return _unityContainer.Resolve<FavouriteSeminarsViewModel>(); }
        }

        public static FavouriteExhibitorsViewModel FavouriteExhibitorsViewModel
        {
            get { return _unityContainer.Resolve<FavouriteExhibitorsViewModel>(); }
        }

        public static BusinessCardScannerViewModel BusinessCardScannerViewModel
        {
            get { return _unityContainer.Resolve<BusinessCardScannerViewModel>(); }
        }

        public static BadgeLoginScannerViewModel BadgeLoginScannerViewModel
        {
            get { return _unityContainer.Resolve<BadgeLoginScannerViewModel>(); }
        }

        public static BadgeLoginBackgroundViewModel BadgeLoginBackgroundViewModel
        {
            get { return _unityContainer.Resolve<BadgeLoginBackgroundViewModel>(); }
        }

        public static BadgeLoginErrorViewModel BadgeLoginErrorViewModel
        {
            get { return _unityContainer.Resolve<BadgeLoginErrorViewModel>(); }
        }

        public static SearchByTrackViewModel SearchByTrackViewModel
        {
            get { return _unityContainer.Resolve<SearchByTrackViewModel>(); }
        }

        public static SearchByTagViewModel SearchByTagViewModel
        {
            get { return _unityContainer.Resolve<SearchByTagViewModel>(); }
        }

        public static EventOffersViewModel EventOffersViewModel
        {
            get { return _unityContainer.Resolve<EventOffersViewModel>(); }
        }

        public static ChangeEventViewModel ChangeEventViewModel
        {
            get { return _unityContainer.Resolve<ChangeEventViewModel>(); }
        }

        public static EventContextSelectionViewModel EventContextSelectionViewModel
        {
            get { return _unityContainer.Resolve<EventContextSelectionViewModel>(); }
        }

        /// <summary>
        /// Classes named ArrangeMeetingViewModel exist in both imported meetup namespaces, so the
        /// short name would be ambiguous. The full name picks the visitor-to-visitor class, and the
        /// property name tells the two apart.
        /// </summary>
        public static RenreLia.ViewModel.Meetup.VisitorToVisitor.ArrangeMeetingViewModel ArrangeMeetingToVisitorViewModel
        {
            get { return _unityContainer.Resolve<RenreLia.ViewModel.Meetup.VisitorToVisitor.ArrangeMeetingViewModel>(); }
        }

        public static MeetingDetailsViewModel MeetingDetailsViewModel
        {
            get { return _unityContainer.Resolve<MeetingDetailsViewModel>(); }
        }

        public static ChangeMeetingStatusViewModel ChangeMeetingStatusViewModel
        {
            get { return _unityContainer.Resolve<ChangeMeetingStatusViewModel>(); }
        }

        public static AttendeesViewModel AttendeesViewModel
        {
            get { return _unityContainer.Resolve<AttendeesViewModel>(); }
        }

        public static ContentCollectViewModel ContentCollectViewModel
        {
            get { return _unityContainer.Resolve<ContentCollectViewModel>(); }
        }

        public static EventPlannerViewModel EventPlannerViewModel
        {
            get { return _unityContainer.Resolve<EventPlannerViewModel>(); }
        }

        public static ContentCollectScannerViewModel ContentCollectScannerViewModel
        {
            get { return _unityContainer.Resolve<ContentCollectScannerViewModel>(); }
        }

        /// <summary>
        /// The full name picks the visitor-to-exhibitor class, and the ToExhibitor property name
        /// keeps it distinct from ArrangeMeetingToVisitorViewModel.
        /// </summary>
        public static RenreLia.ViewModel.Meetup.VisitorToExhibitor.ArrangeMeetingViewModel ArrangeMeetingToExhibitorViewModel
        {
            get { return _unityContainer.Resolve<RenreLia.ViewModel.Meetup.VisitorToExhibitor.ArrangeMeetingViewModel>(); }
        }

        public static SearchByTheatreViewModel SearchByTheatreViewModel
        {
            get { return _unityContainer.Resolve<SearchByTheatreViewModel>(); }
        }

        public static CommunityViewModel CommunityViewModel
        {
            get { return _unityContainer.Resolve<CommunityViewModel>(); }
        }

        public static AddTopicViewModel AddTopicViewModel
        {
            get { return _unityContainer.Resolve<AddTopicViewModel>(); }
        }

        public static TopicViewModel TopicViewModel
        {
            get { return _unityContainer.Resolve<TopicViewModel>(); }
        }

        public static MenuViewModel MenuViewModel
        {
            get { return _unityContainer.Resolve<MenuViewModel>(); }
        }

        public static FilterByProductsViewModel FilterByProductsViewModel
        {
            get { return _unityContainer.Resolve<FilterByProductsViewModel>(); }
        }

        public static PollViewModel PollViewModel
        {
            get { return _unityContainer.Resolve<PollViewModel>(); }
        }

        public static PollNotAvailableViewModel PollNotAvailableViewModel
        {
            get { return _unityContainer.Resolve<PollNotAvailableViewModel>(); }
        }

        public static CustomPageViewModel CustomPageViewModel
        {
            get { return _unityContainer.Resolve<CustomPageViewModel>(); }
        }

        public static PollCompletedViewModel PollCompletedViewModel
        {
            get { return _unityContainer.Resolve<PollCompletedViewModel>(); }
        }

        /// <summary>
        /// A new entry follows the same pattern. Its namespace needs a using directive, or the full
        /// name must be written out as for the ArrangeMeeting pair when the short name clashes.
        /// </summary>
        public static QAViewModel QAViewModel
        {
            get { return _unityContainer.Resolve<QAViewModel>(); }
        }
    }
}
