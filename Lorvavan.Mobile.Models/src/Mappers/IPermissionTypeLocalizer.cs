/*
 * Contract for producing display text for a permission type, one at a time or for a whole
 * sequence.
 */
using System.Collections.Generic;
using Lorvavan.Mobile.Bcl.Xamarin.Permissions;

namespace Lorvavan.Mobile.Models.Mappers
{
    public interface IPermissionTypeLocalizer
    {
        string LocalizePermissionType(PermissionType permissionType);
        IEnumerable<string> LocalizePermissionTypes(IEnumerable<PermissionType> permissionTypes);
    }
}
