/*
 * Setting kinds keyed by fixed int codes, mostly Enable or Show switches, plus content such as
 * floor plans, logos and banners.
 */
namespace RenreLia.Model.Configuration
{
    public enum ESettingType
    {
        FloorPlanMapping = 1000,
        FloorPlan = 1001,
        SeminarPlanner = 1002,
        EventLogo = 1003,
        ProceedingsUrl = 1004,

        /// <summary>
        /// Codes are explicit and skip numbers, so each member's value must stay as it is, and a
        /// new member needs an unused code.
        /// </summary>
        SponsorBanner = 1006,

        ShowScanToLogin = 1009,
        EnableEventContextSelection = 1010,
        EnableSeminarBookingFromApp = 1014,
        EnableExhibitorsRating = 1015,
        EnableSeminarTheatre = 1016,
        EnableVisitorToExhibitorMeetings = 1017,
        EnableFilterByTrackOnOpenProgrammePage = 1018,
        EnableSessionRating = 1021,
        EnableHighlightingSponsors = 1022,
        EnableHighlightingSponsoredSessions = 1023,
        EnableFilterByProduct = 1024,
        CustomPageContent = 1025,
        ShowEventNameOnHomePage = 1026,
        SponsorBannerRedirectUrl = 1027,
        SponsorBannerRedirectPageContent = 1028,

        /// <summary>
        /// This code stands well apart from the 1000–1028 block.
        /// </summary>
        SelectMeetingLocationWhenApproveMeeting = 1711,
    }
}
