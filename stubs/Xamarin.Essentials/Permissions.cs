// Stand-in for Xamarin.Essentials: Permissions, a granted set on the stand-in phone that a request adds to (kept with
// the phone's data, so it lasts for the install).
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public abstract class BasePermission
        {
            /// <summary>
            /// Grants are keyed by this class name only. No manifest declaration or Android
            /// permission string is checked, as Essentials does.
            /// </summary>
            string Name => GetType().Name;

            public Task<PermissionStatus> CheckStatusAsync()
            {
                lock (DeviceStandIn.GrantedPermissions)
                    return Task.FromResult(DeviceStandIn.GrantedPermissions.Contains(Name) ? PermissionStatus.Granted : PermissionStatus.Denied);
            }

            /// <summary>The user grants what the app asks for, unless set to refuse it (DeviceStandIn.RefusedPermissions).</summary>
            public Task<PermissionStatus> RequestAsync()
            {
                // No dialog is shown. A name in RefusedPermissions gives Denied each time, and any
                // other name gives Granted. A name is saved to the granted_permissions file and
                // passed to PermissionGranted only when it is first added.
                bool refused, added = false;
                lock (DeviceStandIn.GrantedPermissions)
                    if (!(refused = DeviceStandIn.RefusedPermissions.Contains(Name)))
                        added = DeviceStandIn.GrantedPermissions.Add(Name);
                if (refused) DeviceStandIn.Record($"permission {Name} refused");
                if (added) DeviceStandIn.Change(DeviceStandIn.GrantedPermissionsFile, granted => granted[Name] = nameof(PermissionStatus.Granted));
                if (added) DeviceStandIn.Record($"permission {Name} granted");
                if (added) DeviceStandIn.PermissionGranted?.Invoke(Name);
                return Task.FromResult(refused ? PermissionStatus.Denied : PermissionStatus.Granted);
            }
        }

        public class Battery : BasePermission { }
        public class CalendarRead : BasePermission { }
        public class CalendarWrite : BasePermission { }
        public class Camera : BasePermission { }
        public class ContactsRead : BasePermission { }
        public class ContactsWrite : BasePermission { }
        public class Flashlight : BasePermission { }
        public class LaunchApp : BasePermission { }
        public class LocationAlways : BasePermission { }
        public class LocationWhenInUse : BasePermission { }
        public class Maps : BasePermission { }
        public class Media : BasePermission { }
        public class Microphone : BasePermission { }
        public class NetworkState : BasePermission { }
        public class Phone : BasePermission { }
        public class Photos : BasePermission { }
        public class Reminders : BasePermission { }
        public class Sensors : BasePermission { }
        public class Sms : BasePermission { }
        public class Speech : BasePermission { }
        public class StorageRead : BasePermission { }
        public class StorageWrite : BasePermission { }
        public class Vibrate : BasePermission { }
    }
}
