/*
 * Request body carrying an exception's message and stack trace as text.
 */
namespace RenreLia.Model.Logger
{
    public class LogMethodWithExceptionRequest
    {
        public string ExceptionMessage { get; set; }

        public string ExceptionStackTrace { get; set; }
    }
}
