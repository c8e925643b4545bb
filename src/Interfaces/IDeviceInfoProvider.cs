/*
 * Returns a description of the current device as a DeviceInfo.
 */
using RenreLia.Model.Authentication;

namespace RenreLia.Interfaces
{
    public interface IDeviceInfoProvider
    {
        DeviceInfo GetDeviceInfo();
    }
}
