/*
 * Shows one shift offer to an administrator, loaded by its GUID, and lets them approve or decline
 * it or open a map of its address. LoadedExecuted fetches the details behind a loading dialog and
 * reports a server error on failure, keeping the current offer. On success it stores the offer,
 * refreshes the map command and decides whether the admin may still respond, marking the offer
 * read only then. Approve and decline send the offer's GlobalIdentification and, on a true
 * payload, rerun LoadedCommand to refresh the shown state. UnloadedExecuted resets to an empty
 * offer with responding disabled.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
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
    public class AdminShiftOfferDetailsViewModel : ViewModelBase
    {
        private const string SourceFilePath = "/Users/builduser/BuildAgent/work/b10b73a2f6da4c46/src/ESS/Lorvavan.Mobile.Ess/ViewModels/AdminShiftOfferDetailsViewModel.cs";

        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IAdminShiftOffersApiService adminShiftOffersApiService;
        private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        private readonly IShiftOfferActionableValidator shiftOfferActionableValidator;
        private readonly IMapLauncher mapLauncher;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;

        private ShiftOffer shiftOffer;
        /// <summary>
        /// Whether the admin may still approve or decline; false until a loaded offer passes the
        /// actionable validator.
        /// </summary>
        private bool canAcceptOrDecline;

        public ShiftOffer ShiftOffer
        {
            get
            {
                return shiftOffer;
            }
            set
            {
                Set(nameof(ShiftOffer), ref shiftOffer, value);
            }
        }

        public bool CanAcceptOrDecline
        {
            get
            {
                return canAcceptOrDecline;
            }
            set
            {
                Set(nameof(CanAcceptOrDecline), ref canAcceptOrDecline, value);
            }
        }

        public AsyncCommand<Guid> LoadedCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public AsyncCommand ApproveCommand { get; private set; }

        public AsyncCommand DeclineCommand { get; private set; }

        public AsyncCommand OpenMapCommand { get; private set; }

        public AdminShiftOfferDetailsViewModel(IAppCenterAnalyticsLogger acal, IAdminShiftOffersApiService poas, ICommandCanExecuteEventRaiser cceer, IShiftOfferActionableValidator poav, IMapLauncher ml, IDialogService ds, ILogger l)
        {
            appCenterAnalyticsLogger = acal;
            adminShiftOffersApiService = poas;
            commandCanExecuteEventRaiser = cceer;
            shiftOfferActionableValidator = poav;
            mapLauncher = ml;
            dialogService = ds;
            logger = l;

            InitializeVariables();

            LoadedCommand = new AsyncCommand<Guid>(LoadedExecuted, null, null, false, true);

            UnloadedCommand = new RelayCommand(UnloadedExecuted);

            ApproveCommand = new AsyncCommand(ApproveExecuted);

            DeclineCommand = new AsyncCommand(DeclineExecuted);

            OpenMapCommand = new AsyncCommand(OpenMapExecuted, OpenMapCanExecute);
        }

        /// <summary>
        /// Uses a new ShiftOffer instead of null, so the view and OpenMapCanExecute have an object
        /// to read after a reset.
        /// </summary>
        private void InitializeVariables()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(InitializeVariables));

            ShiftOffer = new ShiftOffer();
            CanAcceptOrDecline = false;
        }

        private bool OpenMapCanExecute()
        {
            if (ShiftOffer is null) return false;

            // All four address parts must be non-empty. For example, a street, city and state with
            // an empty zip code give false, and the map command stays disabled.
            var isShiftLocationAvailable = !string.IsNullOrEmpty(ShiftOffer.AddressLine1) &&
                !string.IsNullOrEmpty(ShiftOffer.City) && !string.IsNullOrEmpty(ShiftOffer.State) && !string.IsNullOrEmpty(ShiftOffer.ZipCode);

            return isShiftLocationAvailable;
        }

        private async Task LoadedExecuted(Guid myShiftOfferGuid)
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(LoadedExecuted));
            appCenterAnalyticsLogger.LogEmptyEventAsync(SourceFilePath, nameof(LoadedExecuted));

            CommonResponse<ShiftOffer> shiftOfferResponse = null;
            // The request runs inside the Task.Run handed to ShowLoading, and its result is
            // captured into the local through the closure. The local is read only after
            // ShowLoading has been awaited.
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                shiftOfferResponse = await adminShiftOffersApiService.GetDetailsAsync(myShiftOfferGuid);
            }));
            // On failure the return keeps the previous ShiftOffer and CanAcceptOrDecline, which
            // after a reset are an empty offer and false.
            if (!shiftOfferResponse.IsSuccess())
            {
                var errorMessage = shiftOfferResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
                return;
            }

            ShiftOffer = shiftOfferResponse.Payload;
            // The ShiftOffer setter does not refresh OpenMapCommand, so its can-execute is
            // re-queried here against the new address.
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(OpenMapCommand);

            CanAcceptOrDecline = shiftOfferActionableValidator.CanAdminRespond(ShiftOffer);
            // ApproveExecuted and DeclineExecuted reload through this method, so a reload that
            // still finds the offer actionable marks it read again.
            if (CanAcceptOrDecline) await adminShiftOffersApiService.MarkAsReadAsync(myShiftOfferGuid);
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(UnloadedExecuted));

            // Resets on unload so the next offer opened does not show this one's details or
            // actions.
            InitializeVariables();
        }

        private async Task ApproveExecuted()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(ApproveExecuted));
            appCenterAnalyticsLogger.LogEmptyEventAsync(SourceFilePath, nameof(ApproveExecuted));

            CommonResponse<bool> acceptResponse = null;
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                acceptResponse = await adminShiftOffersApiService.ApproveAsync(ShiftOffer.GlobalIdentification);
            }));

            // Success is judged by the boolean payload alone, not by IsSuccess as in
            // LoadedExecuted. A true payload starts an unawaited rerun of LoadedCommand that
            // refetches the offer, so CanAcceptOrDecline reflects the new state.
            if (!acceptResponse.Payload)
            {
                await dialogService.ShowMessage(StringResources.MyShiftOfferDetailsView_AcceptFailedDialogText, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
            }
            else LoadedCommand.ExecuteAsync(ShiftOffer.GlobalIdentification);
        }

        private async Task DeclineExecuted()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(DeclineExecuted));
            appCenterAnalyticsLogger.LogEmptyEventAsync(SourceFilePath, nameof(DeclineExecuted));

            CommonResponse<bool> declineResponse = null;
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                declineResponse = await adminShiftOffersApiService.DeclineAsync(ShiftOffer.GlobalIdentification);
            }));

            // Works as in ApproveExecuted: a false payload shows the decline failure dialog, and a
            // true one starts the same unawaited reload.
            if (!declineResponse.Payload)
            {
                await dialogService.ShowMessage(StringResources.MyShiftOfferDetailsView_DeclineFailedDialogText, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
            }
            else LoadedCommand.ExecuteAsync(ShiftOffer.GlobalIdentification);
        }

        private async Task OpenMapExecuted()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(OpenMapExecuted));
            appCenterAnalyticsLogger.LogEmptyEventAsync(SourceFilePath, nameof(OpenMapExecuted));

            // Passes the same four parts that OpenMapCanExecute checks.
            await mapLauncher.OpenMapAsync(ShiftOffer.AddressLine1, ShiftOffer.City, ShiftOffer.State, ShiftOffer.ZipCode);
        }
    }
}
