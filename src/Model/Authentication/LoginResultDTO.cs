/*
 * Reports whether a login succeeded, with an accompanying message.
 */
namespace RenreLia.Model.Authentication
{
    public class LoginResultDTO
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
    }
}
