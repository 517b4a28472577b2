/*
 * Shows one shift offer and lets the user accept it, decline it, open its address in a map or read
 * its message. LoadedCommand receives the offer identifier and fetches the details behind a
 * loading dialog. It stores them in MyShiftOffer, refreshes the can-execute state of the map and
 * message commands, asks the validator whether the user may still respond, and marks the offer
 * read. Accept and decline send a response for the current offer and, when the server reports
 * success, run LoadedCommand again to refresh the view. UnloadedCommand resets the state to an
 * empty offer with responding disabled.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Location;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.ViewModels
{
	public class MyShiftOfferDetailsViewModel : ViewModelBase
	{
		private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
		private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
		private readonly IMyShiftOffersApiService myShiftOffersApiService;
		private readonly IShiftOfferActionableValidator shiftOfferActionableValidator;
		private readonly IMapLauncher mapLauncher;
		private readonly IDialogService dialogService;
		private readonly ILogger logger;

		/// <summary>
		/// This is replaced wholesale on each load. The map and message command predicates read it,
		/// so any change needs a RaiseCanExecuteChanged for those commands.
		/// </summary>
		private ShiftOffer myShiftOffer;
		public ShiftOffer MyShiftOffer
		{
			get => myShiftOffer;
			set => Set(ref myShiftOffer, value);
		}

		/// <summary>
		/// Only LoadedExecuted can set this to true, using the validator's answer.
		/// InitializeVariables resets it to false.
		/// </summary>
		private bool canAcceptOrDecline;
		public bool CanAcceptOrDecline
		{
			get => canAcceptOrDecline;
			set => Set(ref canAcceptOrDecline, value);
		}

		public AsyncCommand<Guid> LoadedCommand { get; private set; }
		
		public RelayCommand UnloadedCommand { get; private set; }
		
		public AsyncCommand AcceptCommand { get; private set; }
		
		public AsyncCommand DeclineCommand { get; private set; }
		
		public AsyncCommand OpenMapCommand { get; private set; }
		
		public AsyncCommand DisplayOfferMessageCommand { get; private set; }
		
		public MyShiftOfferDetailsViewModel(IAppCenterAnalyticsLogger acal, ICommandCanExecuteEventRaiser cceer,
			IMyShiftOffersApiService msoas, IShiftOfferActionableValidator soav, IMapLauncher ml, IDialogService ds,
			ILogger l)
		{
			appCenterAnalyticsLogger = acal;
			commandCanExecuteEventRaiser = cceer;
			myShiftOffersApiService = msoas;
			shiftOfferActionableValidator = soav;
			mapLauncher = ml;
			dialogService = ds;
			logger = l;
			
			InitializeVariables();

			LoadedCommand = new AsyncCommand<Guid>(LoadedExecuted);
			UnloadedCommand = new RelayCommand(UnloadedExecuted);
			AcceptCommand = new AsyncCommand(AcceptExecuted);
			DeclineCommand = new AsyncCommand(DeclineExecuted);
			OpenMapCommand = new AsyncCommand(OpenMapExecuted, OpenMapCanExecute);
			DisplayOfferMessageCommand = new AsyncCommand(DisplayOfferMessageExecuted, DisplayOfferMessageCanExecute);
		}

		private void InitializeVariables()
		{
			logger.LogEmptyTrace();
			
			// The offer starts as an empty ShiftOffer rather than null. This gives
			// DisplayOfferMessageCanExecute, which reads OfferMessage without a null check, an
			// object to read before the first load.
			MyShiftOffer = new ShiftOffer();
			CanAcceptOrDecline = false;
		}

		private bool OpenMapCanExecute()
		{
			if (MyShiftOffer == null)
				return false;

			// All four address parts must be non-empty. For example, an offer with street, city
			// and state but no zip code leaves the map command disabled.
			var canExecute = !string.IsNullOrEmpty(MyShiftOffer.AddressLine1) &&
			                 !string.IsNullOrEmpty(MyShiftOffer.City) &&
			                 !string.IsNullOrEmpty(MyShiftOffer.State) &&
			                 !string.IsNullOrEmpty(MyShiftOffer.ZipCode);
			return canExecute;
		}
		
		private bool DisplayOfferMessageCanExecute()
		{
			return !string.IsNullOrEmpty(MyShiftOffer.OfferMessage);
		}
		
		private async Task LoadedExecuted(Guid myShiftOfferGuid)
		{
			logger.LogEmptyTrace();
			appCenterAnalyticsLogger.LogEmptyEventAsync();
			
			CommonResponse<ShiftOffer> myShiftOfferResponse = null;
			// The API call runs on a pool thread while the loading dialog is shown. Its result
			// comes back through the captured local, which is read only after ShowLoading's await
			// finishes.
			await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
			{
				myShiftOfferResponse = await myShiftOffersApiService.GetDetailsAsync(myShiftOfferGuid);
			}));

			// On failure the previous MyShiftOffer stays in place and the offer is not marked
			// read.
			if (!myShiftOfferResponse.IsSuccess())
			{
				var errorMessage = myShiftOfferResponse.GetErrorMessages();
				await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError,
					StringResources.Generic_Ok, null);
				return;
			}
			
			MyShiftOffer = myShiftOfferResponse.Payload;
			// Both predicates depend on MyShiftOffer, so bound controls must be told to re-query
			// them after it changes.
			commandCanExecuteEventRaiser.RaiseCanExecuteChanged(OpenMapCommand);
			commandCanExecuteEventRaiser.RaiseCanExecuteChanged(DisplayOfferMessageCommand);
			
			CanAcceptOrDecline = shiftOfferActionableValidator.CanUserRespond(MyShiftOffer);
			
			// The offer is marked read last, and only after a successful load.
			await myShiftOffersApiService.MarkAsReadAsync(myShiftOfferGuid);
		}

		private void UnloadedExecuted()
		{
			logger.LogEmptyTrace();
			
			// After an unload, reopening the page shows the empty offer until the next load
			// completes.
			InitializeVariables();
		}

		private async Task AcceptExecuted()
		{
			logger.LogEmptyTrace();
			appCenterAnalyticsLogger.LogEmptyEventAsync();
			
			CommonResponse<bool> acceptResponse = null;
			await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
			{
				acceptResponse = await myShiftOffersApiService.AcceptAsync(MyShiftOffer.GlobalIdentification);
			}));

			// Only the boolean payload decides the outcome. On success the offer is reloaded
			// through LoadedCommand, which also refreshes CanAcceptOrDecline and both command
			// states.
			if (!acceptResponse.Payload)
			{
				// If the server sent a non-empty first message, it becomes the dialog body under
				// the accept-failed title. Otherwise the accept-failed text is the body under the
				// generic server-error title.
				var hasMessageFromServer = acceptResponse.Messages != null && acceptResponse.Messages.Any() &&
				                           !string.IsNullOrEmpty(acceptResponse.Messages.First());
				var dialogMessage = hasMessageFromServer
					? acceptResponse.Messages.First()
					: StringResources.MyShiftOfferDetailsView_AcceptFailedDialogText;
				var dialogTitle = hasMessageFromServer
					? StringResources.MyShiftOfferDetailsView_AcceptFailedDialogText
					: StringResources.Generic_ServerError;
				await dialogService.ShowMessage(dialogMessage, dialogTitle, StringResources.Generic_Ok, null);
				return;
			}else
				LoadedCommand.ExecuteAsync(MyShiftOffer.GlobalIdentification);
		}

		private async Task DeclineExecuted()
		{
			logger.LogEmptyTrace();
			appCenterAnalyticsLogger.LogEmptyEventAsync();
			
			CommonResponse<bool> declineResponse = null;
			await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
			{
				declineResponse = await myShiftOffersApiService.RejectAsync(MyShiftOffer.GlobalIdentification);
			}));

			// Unlike accept, any server message is ignored and a fixed decline-failed text is
			// shown. On success the offer is reloaded through LoadedCommand, the same way as
			// accept.
			if (!declineResponse.Payload)
			{
				await dialogService.ShowMessage(StringResources.MyShiftOfferDetailsView_DeclineFailedDialogText,
					StringResources.Generic_ServerError,
					StringResources.Generic_Ok, null);
				return;
			}else
				LoadedCommand.ExecuteAsync(MyShiftOffer.GlobalIdentification);
		}

		private async Task OpenMapExecuted()
		{
			logger.LogEmptyTrace();
			appCenterAnalyticsLogger.LogEmptyEventAsync();

			// These are the four address parts that OpenMapCanExecute required to be non-empty.
			await mapLauncher.OpenMapAsync(MyShiftOffer.AddressLine1, MyShiftOffer.City, MyShiftOffer.State,
				MyShiftOffer.ZipCode);
		}

		private async Task DisplayOfferMessageExecuted()
		{
			logger.LogEmptyTrace();
			// The predicate enables this command only when OfferMessage is non-empty.
			await dialogService.ShowMessage(MyShiftOffer.OfferMessage,
				StringResources.MyShiftOfferDetailsView_OfferMessageTitle, StringResources.Generic_Ok, null);
		}
	}
}
