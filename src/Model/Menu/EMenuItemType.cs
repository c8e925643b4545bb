/*
 * Menu entry kinds numbered 1 to 18 without gaps, one per app section such as home, exhibitors,
 * programme, meetings and polls.
 */
namespace RenreLia.Model.Menu
{
    public enum EMenuItemType
    {
        Home = 1,
        ExhibitorList = 2,
        Speakers = 3,
        Programme = 4,
        EventInfo = 5,
        MyEventPlanner = 6,
        MyMeetings = 7,
        Notifications = 8,
        Floorplan = 9,
        MeetTheBuyer = 10,
        Community = 11,
        BusinessCard = 12,
        ContentCollect = 13,
        Attendees = 14,
        MyEBadge = 15,
        Poll = 16,
        CustomPage = 17,
        EventOffers = 18,
    }
}
