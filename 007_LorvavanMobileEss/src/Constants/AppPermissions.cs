using Lorvavan.Mobile.Bcl.Xamarin.Permissions;

namespace Lorvavan.Mobile.Ess.Constants
{
    public static class AppPermissions
    {
        /// <summary>
        /// Permissions the app requests; at present only storage.
        /// </summary>
        public static readonly PermissionType[] REQUESTED_PERMISSIONS =
        {
            PermissionType.StorageWrite
        };
    }
}
