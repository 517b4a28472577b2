using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Mobile.Models.Mobile;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public interface INavigationMenuItemAlertStatusUpdater
	{
		/// <summary>
		/// Sets HasAlert on the items that have something new: notifications, my shift offers and
		/// admin shift offers. Other items are left as they are.
		/// </summary>
		Task UpdateAlertStatuses(IEnumerable<NavigationMenuItem> navigationMenuItems);
	}
}
