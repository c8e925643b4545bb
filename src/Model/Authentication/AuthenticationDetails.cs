/*
 * Bundles a username and password with details of the device signing in.
 */
namespace RenreLia.Model.Authentication
{
    public class AuthenticationDetails
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public DeviceInfo DeviceInfo { get; set; }
    }
}
