/*
 * Participant response states are coded 1 to 4, and the default 0 matches none.
 */
namespace RenreLia.Model.Meetup
{
    public enum EMeetingParticipantStatus
    {
        PENDING = 1,
        ACCEPTED = 2,
        DECLINED = 3,
        CANCELLED = 4
    }
}
