/*
 * Builds a DeviceInfo snapshot from the cross-platform version and device-info plugins. It records
 * the app version, device model, platform name as text and OS version, and reads them again on
 * each call.
 */
using RenreLia.Interfaces;
using RenreLia.Model.Authentication;
using Plugin.DeviceInfo;
using Version.Plugin;

namespace RenreLia.Infrastructure.Device
{
    public class DeviceInfoProvider : IDeviceInfoProvider
    {
        public DeviceInfo GetDeviceInfo()
        {
            return new DeviceInfo()
            {
                AppVersion = CrossVersion.Current.Version,
                DeviceModel = CrossDeviceInfo.Current.Model,
                DeviceSystem = CrossDeviceInfo.Current.Platform.ToString(),
                DeviceSystemVersion = CrossDeviceInfo.Current.Version
            };
        }
    }
}
