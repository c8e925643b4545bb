/*
 * Form outcome codes run from 1 to 4, and the default value 0 matches none.
 */
namespace RenreLia.Model.Form
{
    public enum ERenreLiaFormStatus
    {
        Success = 1,
        Answered = 2,
        NotFound = 3,
        EventEnded = 4
    }
}
