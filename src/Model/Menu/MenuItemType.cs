/*
 * Tile kinds numbered 1 to 18 with no gaps, so each value matches a stored id. No member has the
 * value 0, so a default value of the enum names no tile.
 */
namespace RenreLia.Model.Menu
{
    /// <summary>
    /// Home page tiles by the ids of EMenuItemType.
    /// </summary>
    public enum MenuItemType
    {
        Home = 1,
        Exhibitor = 2,
        Speaker = 3,
        Programme = 4,
        EventInfo = 5,
        EventPlanner = 6,
        Meetup = 7,
        PushNotification = 8,
        FloorPlan = 9,
        MeetTheBuyer = 10,
        Community = 11,
        BusinessCard = 12,
        ContentCollect = 13,
        Attendees = 14,
        EBadge = 15,
        Poll = 16,
        Sponsor = 17,
        ExhibitorOffer = 18
    }
}
