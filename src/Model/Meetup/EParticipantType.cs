/*
 * Marks a participant as the meeting owner (1) or an ordinary participant (2).
 */
namespace RenreLia.Model.Meetup
{
    public enum EParticipantType
    {
        MEETING_OWNER = 1,
        NORMAL_PARTICIPANT = 2
    }
}
