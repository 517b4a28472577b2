/*
 * Lists the user's shift offers page by page for the division stored in user preferences.
 * IsLoading is set around each API call, and server errors are shown in a dialog. Selecting an
 * item navigates to the shift offer details view with the offer's identifier. A per-item command
 * shows an offer's message when it has one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.ViewModels
{
	public class MyShiftOffersIndexViewModel : IndexViewModelBase<ShiftOffer>
	{
		private readonly IMyShiftOffersApiService myShiftOffersApiService;
		private readonly IUserPreferencesReaderService userPreferencesReaderService;
		private readonly INavigationService navigationService;
		private readonly IDialogService dialogService;

		public AsyncCommand<ShiftOffer> DisplayOfferMessageCommand { get; private set; }
		
		public MyShiftOffersIndexViewModel(IAppCenterAnalyticsLogger acal, IMyShiftOffersApiService msoas,
			IUserPreferencesReaderService uprs, INavigationService ns, IDialogService ds, ILogger l) : base(acal, l)
		{
			myShiftOffersApiService = msoas;
			userPreferencesReaderService = uprs;
			navigationService = ns;
			dialogService = ds;

			InitializeVariables();
			
			// The can-execute lambda receives the command parameter, so the command is enabled or
			// disabled separately for each offer.
			DisplayOfferMessageCommand = new AsyncCommand<ShiftOffer>(DisplayOfferMessageExecuted,
				obj => DisplayOfferMessageCanExecute(obj));
		}

		protected sealed override void InitializeVariables()
		{
			logger.LogEmptyTrace();
		}

		protected override async Task<List<ShiftOffer>> PopulateCollectionAsync(int pageIndex)
		{
			logger.LogEmptyTrace();
			IsLoading = true;
			// The division is read again on every page request, so a preference change applies
			// from the next page.
			var divisionGuid = userPreferencesReaderService.GetDivisionGuid();

			var myShiftOffersResponse =
				await myShiftOffersApiService.GetWithCascadingLocationInfoAsync(divisionGuid, pageIndex, ITEMS_BATCH_SIZE);
			// IsLoading is cleared before any error dialog appears, so the loading state is off
			// while the dialog is open.
			IsLoading = false;
			// A failed page yields an empty list after the error dialog instead of raising an
			// exception.
			if (!myShiftOffersResponse.IsSuccess())
			{
				var errorMessage = myShiftOffersResponse.GetErrorMessages();
				await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError,
					StringResources.Generic_Ok, null);
				return new List<ShiftOffer>();
			}
			
			// Unlike the schedules list, the payload is returned as is, with no mapping step.
			return myShiftOffersResponse.Payload;
		}

		private bool DisplayOfferMessageCanExecute(ShiftOffer shiftOffer)
		{
			// For example, an offer with a null or empty OfferMessage returns false, so its
			// message action stays disabled. Each evaluation is traced with the offer's
			// identifier.
			var canExecute = !string.IsNullOrEmpty(shiftOffer.OfferMessage);
			logger.LogTrace($"{nameof(ShiftOffer)}: {shiftOffer.GlobalIdentification}, " +
			                           $"can execute: {canExecute}");
			return canExecute;
		}
		
		protected override void ViewItemExecuted(Guid shiftOfferGuid)
		{
			logger.LogTrace($"{nameof(shiftOfferGuid)}: {shiftOfferGuid}");
			
			// The destination is chosen by the view model's name string, and the offer identifier
			// is passed as the navigation parameter.
			navigationService.NavigateTo("MyShiftOfferDetailsViewModel", shiftOfferGuid);
		}

		private async Task DisplayOfferMessageExecuted(ShiftOffer shiftOffer)
		{
			logger.LogTrace($"{nameof(shiftOffer.GlobalIdentification)}: {shiftOffer.GlobalIdentification}");

			await dialogService.ShowMessage(shiftOffer.OfferMessage,
				StringResources.MyShiftOfferDetailsView_OfferMessageTitle,
				StringResources.Generic_Ok, null);
		}
	}
}
