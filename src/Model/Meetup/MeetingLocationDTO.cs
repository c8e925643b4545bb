/*
 * Meeting location option with a numeric id and a display name.
 */
namespace RenreLia.Model.Meetup
{
    public class MeetingLocationDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
