/*
 * Sets each menu item's HasAlert from a server check chosen by the item's destination view model
 * type. Notifications use an unread check, and the my and admin shift offer lists use a new-offer
 * check for the division stored in user preferences. The calls run one at a time, each awaited
 * before the next item, so the total time grows with the number of matching items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Models.Mobile;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class NavigationMenuItemAlertStatusUpdater : INavigationMenuItemAlertStatusUpdater
	{
		private readonly IAdminShiftOffersApiService adminShiftOffersApiService;
		private readonly ILogger logger;
		private readonly IMyShiftOffersApiService myShiftOffersApiService;
		private readonly IPortalNotificationsApiService portalNotificationsApiService;
		private readonly IUserPreferencesReaderService userPreferencesReaderService;

		public NavigationMenuItemAlertStatusUpdater(IAdminShiftOffersApiService asoas, ILogger l,
			IMyShiftOffersApiService msoas, IPortalNotificationsApiService pnas, IUserPreferencesReaderService uprs)
		{
			adminShiftOffersApiService = asoas;
			logger = l;
			myShiftOffersApiService = msoas;
			portalNotificationsApiService = pnas;
			userPreferencesReaderService = uprs;
		}

		public async Task UpdateAlertStatuses(IEnumerable<NavigationMenuItem> navigationMenuItems)
		{
			logger.LogEmptyTrace();

			// An exception from any call stops the loop and faults the task. Items already
			// processed keep their new HasAlert and later items keep their old one. A null
			// sequence throws here.
			foreach (var navigationMenuItem in navigationMenuItems)
			{
				CommonResponse<bool> hasNewResponse;

				// Matching uses exact Type equality, so a subclass of one of these view models
				// gets no check and its item goes to continue untouched.
				if (navigationMenuItem.NavigationDestinationType == typeof(MyNotificationsIndexViewModel))
					hasNewResponse = await portalNotificationsApiService.CheckHasUnreadNotificationsAsync();
				else if (navigationMenuItem.NavigationDestinationType == typeof(MyShiftOffersIndexViewModel))
					hasNewResponse = await myShiftOffersApiService.CheckHasNewShiftOfferInDivisionAsync(
						userPreferencesReaderService.GetDivisionGuid());
				else if (navigationMenuItem.NavigationDestinationType == typeof(AdminShiftOffersIndexViewModel))
					hasNewResponse = await adminShiftOffersApiService.CheckHasNewShiftOffersInDivisionAsync(
						userPreferencesReaderService.GetDivisionGuid());
				else
					continue;

				// A failed call shows no alert.
				navigationMenuItem.HasAlert = hasNewResponse.IsSuccess() && hasNewResponse.Payload;
			}
		}
	}
}
