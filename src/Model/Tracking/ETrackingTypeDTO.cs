/*
 * Activity kinds passed to ITrackingService.SaveUserActivityTracking, numbered 1 to 19 without
 * gaps, covering exhibitor, seminar, speaker and product views, videos, website visits, logins and
 * push notifications.
 */
namespace RenreLia.Model.Tracking
{
    public enum ETrackingTypeDTO
    {
        VirtualBooth = 1,
        ExhibitorDetails = 2,
        SeminarDetails = 3,
        SeminarList = 4,
        ExhibitorList = 5,
        VirtualBoothVideoStarted = 6,
        ExhibitorProductDetails = 7,
        WebsiteVisited = 8,
        SeminarVideoWatched = 9,
        LoginToPortal = 10,
        ProductsList = 11,
        UsefulInfo = 12,
        EventOffers = 13,
        Floorplan = 14,
        RegistrationDetails = 15,
        SearchByTag = 16,
        PushNotification = 17,
        SpeakerList = 18,
        SpeakerDetails = 19,
    }
}
