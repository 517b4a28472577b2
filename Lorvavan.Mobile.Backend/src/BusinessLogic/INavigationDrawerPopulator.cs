/*
 * Contract returning a list of navigation menu items for an authenticated session.
 */
using System.Collections.Generic;

using Lorvavan.Mobile.Models.Mobile;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public interface INavigationDrawerPopulator
    {
        List<NavigationMenuItem> GetAuthenticatedNavigationMenuItems();
    }
}
