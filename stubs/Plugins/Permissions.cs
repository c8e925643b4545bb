// Stands in for Plugin.Permissions: the device grants each permission the app asks for.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();
    }

    public class PermissionsImplementation
    {
        private readonly HashSet<Permission> _granted = new HashSet<Permission>();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            lock (_granted)
            {
                // A permission not yet requested reports Unknown, even where the real plugin would
                // read a Granted or Denied state stored on the device.
                return Task.FromResult(_granted.Contains(permission) ? PermissionStatus.Granted : PermissionStatus.Unknown);
            }
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            lock (_granted)
            {
                _granted.UnionWith(permissions);
            }
            return Task.FromResult(permissions.Distinct().ToDictionary(permission => permission, permission => PermissionStatus.Granted));
        }
    }
}

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Camera,
        Contacts
    }

    public enum PermissionStatus
    {
        Granted,
        Unknown
    }
}
