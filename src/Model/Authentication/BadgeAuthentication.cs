/*
 * Sign-in request by badge id, carrying details of the device used.
 */
namespace RenreLia.Model.Authentication
{
    public class BadgeAuthentication
    {
        public string BadgeId { get; set; }

        public DeviceInfo DeviceInfo { get; set; }
    }
}
