// Stand-in for Plugin.Permissions: permission checks and requests answered by the host's permission state.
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
        // The Android permissions each plugin permission stands for.
        static readonly Dictionary<Permission, string[]> names = new Dictionary<Permission, string[]>
        {
            [Permission.Camera] = new[] { "android.permission.CAMERA" },
            [Permission.Storage] = new[] { "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE" },
        };

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(Status(permission));

        // The host grants what is asked (as the user would tap Allow), so a request answers with the state it then holds.
        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions) =>
            Task.FromResult(permissions.Distinct().ToDictionary(p => p, Status));

        static PermissionStatus Status(Permission permission)
        {
            var context = Android.App.Application.Context;
            bool granted = context != null && names[permission].All(n => context.CheckSelfPermission(n) == Android.Content.PM.Permission.Granted);
            return granted ? PermissionStatus.Granted : PermissionStatus.Denied;
        }
    }
}

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Camera, Storage }

    public enum PermissionStatus { Denied, Granted }
}
