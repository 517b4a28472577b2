/*
 * Turns permission types into user-facing text from the localized string resources, throwing for
 * any type that has no case.
 */
using System.Collections.Generic;
using Lorvavan.Mobile.Bcl.Xamarin.Permissions;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Models.Mappers
{
    /// <summary>
    /// Only LocationWhenInUse and StorageWrite have display text.
    /// </summary>
    public class PermissionTypeLocalizer : IPermissionTypeLocalizer
    {
        public string LocalizePermissionType(PermissionType permissionType)
        {
            switch (permissionType)
            {
                case PermissionType.LocationWhenInUse:
                    return StringResources.Permission_LocationWhenInUse;
                case PermissionType.StorageWrite:
                    return StringResources.Permission_StorageWrite;
                default:
                    // Throws a NotSupportedException naming the type, so supporting another
                    // permission needs both a resource string and a case here.
                    throw new System.NotSupportedException($"Unhandled permission type: {permissionType}");
            }
        }

        public IEnumerable<string> LocalizePermissionTypes(IEnumerable<PermissionType> permissionTypes)
        {
            // Strings are produced lazily as the result is enumerated. An unsupported type
            // therefore throws only when it is reached, after the earlier strings have already
            // been yielded.
            foreach (var permissionType in permissionTypes)
            {
                yield return LocalizePermissionType(permissionType);
            }
        }
    }
}
