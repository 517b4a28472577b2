/*
 * Builds the navigation drawer menu for a signed-in user from the stored User preferences and the
 * purchased modules. GetAuthenticatedNavigationMenuItems derives four flags from the user and
 * passes them to helpers that return the standard, employee and admin item sets. It merges the
 * sets, sorts them by Order and logs the titles. A null user yields only the standard items,
 * because every flag is then false.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.DataAccessLayer.Retrievers;
using Lorvavan.Mobile.Ess.Constants;
using Lorvavan.Mobile.Models.Mobile;
using Lorvavan.Mobile.Models.Preferences;
using INavigationDrawerPopulator = Lorvavan.Mobile.Backend.BusinessLogic.INavigationDrawerPopulator;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class EssNavigationDrawerPopulator : INavigationDrawerPopulator
	{
		private readonly IPurchasedModulesRetriever purchasedModulesRetriever;
		private readonly ILorvavanPreferencesService<User> userPreferencesService;
		private readonly ILogger logger;

		public EssNavigationDrawerPopulator(IPurchasedModulesRetriever pmr,
			ILorvavanPreferencesService<User> ups, ILogger l)
		{
			purchasedModulesRetriever = pmr;
			userPreferencesService = ups;
			logger = l;
		}

		private void PrintNavigationMenuItems(List<NavigationMenuItem> menuItems)
		{
			IEnumerable<string> items = menuItems.Select((NavigationMenuItem nmi) => nmi.Title);
			logger.LogDebug("Navigation Menu Items: " + (string.Join(", ", items)));
		}

		private IEnumerable<NavigationMenuItem> GetStandardItems()
		{
			return new[]
			{
				NavigationMenuItems.MY_NOTIFICATIONS
			};
		}

		/// <summary>
		/// An account that is not an employee gets an empty list. Pay statements depend only on the
		/// Mobile Payroll module, not on the division. Schedules need a ScheduleOnly division plus
		/// Mobile Scheduling, and shift offers also need Mobile Shift Posting. Time entries need a
		/// TimeEntryOnly division plus Mobile TLM. For example, a ScheduleOnly employee with
		/// Payroll and Scheduling but not Shift Posting gets PAY_STATEMENTS and MY_SCHEDULES.
		/// </summary>
		private IEnumerable<NavigationMenuItem> GetEmployeeItems(bool isEmployeeAccount, bool isScheduleOnlyDivision,
			bool isTimeEntryOnlyDivision)
		{
			List<NavigationMenuItem> employeeItems = new List<NavigationMenuItem>();

			if (!isEmployeeAccount) return employeeItems;

			if (purchasedModulesRetriever.CheckHasPurchasedModule("Mobile Payroll"))
				employeeItems.Add(NavigationMenuItems.PAY_STATEMENTS);

			if (isScheduleOnlyDivision && purchasedModulesRetriever.CheckHasPurchasedModule("Mobile Scheduling"))
			{
				employeeItems.Add(NavigationMenuItems.MY_SCHEDULES);

				if (purchasedModulesRetriever.CheckHasPurchasedModule("Mobile Shift Posting"))
					employeeItems.Add(NavigationMenuItems.MY_SHIFT_OFFERS);
			}

			if (isTimeEntryOnlyDivision && purchasedModulesRetriever.CheckHasPurchasedModule("Mobile TLM"))
				employeeItems.Add(NavigationMenuItems.MY_TIME_ENTRIES);

			return employeeItems;
		}

		/// <summary>
		/// The only admin item is ADMIN_SHIFT_OFFERS. It requires a mobile admin in a ScheduleOnly
		/// division with both Mobile TLM and Mobile Shift Posting purchased; missing any one of
		/// these gives an empty set.
		/// </summary>
		private IEnumerable<NavigationMenuItem> GetAdminItems(bool isMobileAdmin, bool isScheduleOnlyDivision)
		{
			if (!isMobileAdmin) return Enumerable.Empty<NavigationMenuItem>();

			if (isScheduleOnlyDivision && purchasedModulesRetriever.CheckHasPurchasedModule("Mobile TLM") &&
			    purchasedModulesRetriever.CheckHasPurchasedModule("Mobile Shift Posting"))
			{
				return new[]
				{
					NavigationMenuItems.ADMIN_SHIFT_OFFERS
				};
			}

			return Enumerable.Empty<NavigationMenuItem>();
		}

		public List<NavigationMenuItem> GetAuthenticatedNavigationMenuItems()
		{
			logger.LogEmptyTrace();

			User user = userPreferencesService.Get();

			// An employee account needs a stored user whose employee and personal global ids are
			// both non-empty guids.
			bool isEmployeeAccount = user     is not null &&
			                         user.EmployeeGlobalId != System.Guid.Empty &&
			                         user.EmployeePersonalGlobalId != System.Guid.Empty;

			bool isMobileAdmin = user?.IsMobileAdmin ?? false;

			// The comparisons ignore case, so "scheduleonly" also matches. A null
			// DivisionSchedulingType makes both flags false, and the two flags can never both be
			// true.
			bool isScheduleOnlyDivision =
				user?.DivisionSchedulingType?.Equals("ScheduleOnly", System.StringComparison.OrdinalIgnoreCase) ?? false;
			bool isTimeEntryOnlyDivision =
				user?.DivisionSchedulingType?.Equals("TimeEntryOnly", System.StringComparison.OrdinalIgnoreCase) ?? false;

			IEnumerable<NavigationMenuItem> standardItems = GetStandardItems();
			IEnumerable<NavigationMenuItem> employeeItems = GetEmployeeItems(isEmployeeAccount, isScheduleOnlyDivision,
				isTimeEntryOnlyDivision);
			IEnumerable<NavigationMenuItem> adminItems = GetAdminItems(isMobileAdmin, isScheduleOnlyDivision);

			// Union removes items that compare equal, so an item returned by more than one set
			// appears once. OrderBy then fixes the display order no matter which set an item came
			// from.
			var menuItems =
				standardItems.Union(employeeItems)
					.Union(adminItems)
					.OrderBy((NavigationMenuItem nmi) => nmi.Order)
					.ToList();

			PrintNavigationMenuItems(menuItems);

			return menuItems;
		}
	}
}
