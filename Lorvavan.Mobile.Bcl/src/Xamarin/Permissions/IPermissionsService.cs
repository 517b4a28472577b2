/*
 * Contract for checking and requesting permissions by PermissionType. The batch check returns a
 * Dictionary keyed by type, and requesting returns no result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Bcl.Xamarin.Permissions
{
    public interface IPermissionsService
    {
        Task<Dictionary<PermissionType, bool>> CheckArePermissionsGrantedAsync(params PermissionType[] permissionTypes);
        Task<bool> CheckIsPermissionGrantedAsync(PermissionType permissionType);
        Task RequestPermissionAsync(params PermissionType[] permissionTypes);
    }
}
