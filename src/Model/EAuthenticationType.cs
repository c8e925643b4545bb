/*
 * Two authentication kinds, User = 1 and EventRegistration = 2, with zero matching neither.
 */
namespace RenreLia.Model
{
    public enum EAuthenticationType
    {
        User = 1,
        EventRegistration = 2
    }
}
