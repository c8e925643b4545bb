/*
 * Reply telling whether a registration's meeting limit is exceeded, and the limit if there is one.
 */
namespace RenreLia.Model.Meetup
{
    public class RegistrationLimitStatusResponse
    {
        public bool IsLimitExceeded { get; set; }

        public int? MeetingsLimit { get; set; }
    }
}
