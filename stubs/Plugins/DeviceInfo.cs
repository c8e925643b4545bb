// Stands in for Plugin.DeviceInfo: this machine's model, platform and OS version.
using System;
using System.IO;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static DeviceInfoImplementation Current { get; } = new DeviceInfoImplementation();
    }

    public class DeviceInfoImplementation
    {
        private const string ProductNameFile = "/sys/class/dmi/id/product_name";

        public string Model => File.Exists(ProductNameFile) ? File.ReadAllText(ProductNameFile).Trim() : Environment.MachineName;

        /// <summary>
        /// Gives the host's PlatformID, not the plugin's Platform enum.
        /// </summary>
        public PlatformID Platform => Environment.OSVersion.Platform;

        public string Version => Environment.OSVersion.Version.ToString();
    }
}
