/*
 * Badge type scope is either global (1) or tied to one exhibitor (2).
 */
namespace RenreLia.Model.Meetup
{
    public enum EMeetingBadgeTypeType
    {
        Global = 1,
        ExhibitorSpecific = 2
    }
}
