/*
 * Carries just the name of one badge type.
 */
namespace RenreLia.Model.Attendees
{
    public class BadgeTypeDTO
    {
        public string Name { get; set; }
    }
}
