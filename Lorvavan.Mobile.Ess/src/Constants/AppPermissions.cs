using Lorvavan.Mobile.Bcl.Xamarin.Permissions;

namespace Lorvavan.Mobile.Ess.Constants
{
    public static class AppPermissions
    {
        /// <summary>
        /// Permissions the app requests: storage, and the location every punch is sent with.
        /// </summary>
        public static readonly PermissionType[] REQUESTED_PERMISSIONS =
        {
            PermissionType.StorageWrite,
            PermissionType.LocationWhenInUse
        };
    }
}
