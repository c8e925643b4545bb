/*
 * Describes the app installation and device: installation id, app version, device model, operating
 * system and its version.
 */
namespace RenreLia.Model.Authentication
{
    public class DeviceInfo
    {
        public string AppInstallationId { get; set; }
        public string AppVersion { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceSystem { get; set; }
        public string DeviceSystemVersion { get; set; }
    }
}
