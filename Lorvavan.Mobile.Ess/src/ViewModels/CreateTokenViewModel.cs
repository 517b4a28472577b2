/*
 * Guides the user through typing a PIN twice, then requests an authentication token from the
 * server and stores it together with the PIN; the user may instead skip the step before the first
 * PIN is accepted. UserPin is the entry field. NextExecuted validates each entry: it moves the
 * first into FirstPin and switches to confirmation mode, and it moves the second into SecondPin
 * and runs SubmitCommand. SubmitExecuted checks the pair, calls the token API under a loading
 * dialog, saves the token and then calls NavigateToNextView. LoadedExecuted blocks startup, sleep
 * and resume steps and this view's unloading event. UnloadedExecuted ignores unloads while that
 * block stands, and NavigateToNextView lifts it before leaving.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Models.Preferences;
using User = Lorvavan.Mobile.Models.Preferences.User;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class CreateTokenViewModel : ViewModelBase
    {
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        private readonly ILifecycleEventBlocker lifecycleEventBlocker;
        private readonly IMobileAuthenticationTokenApiService authenticationTokenApiService;
        private readonly ILorvavanPreferencesService<User> userPreferencesService;
        private readonly IAsyncLorvavanPreferencesService<LorvavanToken> tokenPreferencesService;
        private readonly ILorvavanPreferencesService<Device> devicePreferencesService;
        private readonly IPinValidator pinValidator;
        private readonly IInitialAuthenticatedViewNavigator initialAuthenticatedViewNavigator;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;

        /// <summary>
        /// Backing fields for the properties that raise change notifications through Set.
        /// </summary>
        private string userPin;
        private string statusText;
        private bool canSkipStep;

        /// <summary>
        /// FirstPin, SecondPin and IsConfirmingPin are plain auto-properties, so changing them
        /// sends no change notification to the UI.
        /// </summary>
        public string FirstPin { get; set; }

        public string SecondPin { get; set; }

        /// <summary>
        /// False while the next valid entry is the first PIN, and true once that PIN is held and
        /// the next entry is the confirmation.
        /// </summary>
        public bool IsConfirmingPin { get; set; }

        public string UserPin
        {
            get => userPin;
            set => Set(nameof(UserPin), ref userPin, value);
        }

        public string StatusText
        {
            get => statusText;
            set => Set(nameof(StatusText), ref statusText, value);
        }

        public bool CanSkipStep
        {
            get => canSkipStep;
            set
            {
                // Set returns true only when the value actually differs, so the skip button's
                // enabled state is refreshed only on a real change.
                var hasBeenChanged = Set(nameof(CanSkipStep), ref canSkipStep, value);

                if (hasBeenChanged)
                    commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(SkipCommand);
            }
        }

        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public AsyncCommand NextCommand { get; private set; }

        public AsyncCommand SubmitCommand { get; private set; }

        public AsyncCommand ResetCommand { get; private set; }

        public AsyncCommand SkipCommand { get; private set; }

        public CreateTokenViewModel(
            IAppCenterAnalyticsLogger acal,
            ICommandCanExecuteEventRaiser cceer,
            ILifecycleEventBlocker leb,
            IMobileAuthenticationTokenApiService matas,
            ILorvavanPreferencesService<User> ups,
            IAsyncLorvavanPreferencesService<LorvavanToken> tps,
            ILorvavanPreferencesService<Device> dps,
            IPinValidator pv,
            IInitialAuthenticatedViewNavigator iavn,
            INavigationService ns,
            IDialogService ds,
            ILogger l)
        {
            appCenterAnalyticsLogger = acal;
            commandCanExecuteEventRaiser = cceer;
            lifecycleEventBlocker = leb;
            authenticationTokenApiService = matas;
            userPreferencesService = ups;
            tokenPreferencesService = tps;
            devicePreferencesService = dps;
            pinValidator = pv;
            initialAuthenticatedViewNavigator = iavn;
            navigationService = ns;
            dialogService = ds;
            logger = l;

            InitializeVariables();

            LoadedCommand = new RelayCommand(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
            NextCommand = new AsyncCommand(NextExecuted);
            SubmitCommand = new AsyncCommand(SubmitExecuted);
            ResetCommand = new AsyncCommand(ResetExecuted);
            // SkipCommand is the only command with a can-execute check. It reads CanSkipStep,
            // which NextExecuted clears after the first PIN is accepted.
            SkipCommand = new AsyncCommand(SkipExecuted, SkipCanExecute);
        }

        /// <summary>
        /// Puts the flow back to its first-entry state. It runs at construction, on a confirmed
        /// reset, on an unblocked unload and when the two PINs fail validation.
        /// </summary>
        private void InitializeVariables()
        {
            UserPin = string.Empty;
            StatusText = StringResources.CreateTokenView_CreatePinStatus;

            FirstPin = string.Empty;
            SecondPin = string.Empty;
            IsConfirmingPin = false;
            CanSkipStep = true; // This is done second to set the button status in the UI
        }

        private void NavigateToNextView()
        {
            // The unloading block is lifted first, so the unload caused by leaving this view runs
            // UnloadedExecuted in full: that clears the state and releases the startup, sleep and
            // resume blocks.
            lifecycleEventBlocker.UnblockUnloadingEvent(nameof(CreateTokenViewModel));

            var device = devicePreferencesService.Get();
            // Missing device preferences, or a device whose global id is Guid.Empty, count as
            // reset and send the user to permission requests. Otherwise the initial authenticated
            // view is shown.
            var areDevicePreferencesReset = device is null || device.DeviceGlobalId.Equals(Guid.Empty);

            if (areDevicePreferencesReset)
                navigationService.NavigateTo(nameof(PermissionRequestsViewModel));
            else
                initialAuthenticatedViewNavigator.NavigateToInitialView();
        }

        private bool SkipCanExecute()
            => CanSkipStep;

        /// <summary>
        /// Sets every block this view relies on. They stay in place until NavigateToNextView and a
        /// later unload release them.
        /// </summary>
        private void LoadedExecuted()
        {
            logger.LogEmptyTrace();

            lifecycleEventBlocker.BlockStartupSteps();
            lifecycleEventBlocker.BlockSleepSteps();
            lifecycleEventBlocker.BlockResumeSteps();
            lifecycleEventBlocker.BlockUnloadingEvent(nameof(CreateTokenViewModel));
        }

        private void UnloadedExecuted()
        {
            // While the unloading event is blocked, an unload leaves the entered PINs and the
            // lifecycle blocks untouched.
            var isUnloadingEventBlocked = lifecycleEventBlocker.CheckIsUnloadingEventBlocked(nameof(CreateTokenViewModel));
            if (isUnloadingEventBlocked)
                return;

            logger.LogEmptyTrace();

            InitializeVariables();

            lifecycleEventBlocker.UnblockStartupSteps();
            lifecycleEventBlocker.UnblockSleepSteps();
            lifecycleEventBlocker.UnblockResumeSteps();
        }

        private async Task NextExecuted()
        {
            logger.LogEmptyTrace();

            // An entry that fails validation is cleared after the dialog, and the confirmation
            // state does not change, so the user simply types again.
            var isPinAllDigits = pinValidator.ValidatePin(UserPin);

            if (!isPinAllDigits)
            {
                logger.LogError("Pin is invalid");

                await dialogService.ShowMessage(
                    StringResources.Generic_PinValidationError,
                    StringResources.Generic_Error,
                    StringResources.Generic_Ok);

                UserPin = string.Empty;
                return;
            }

            // Example: entering 1234 first sets FirstPin to 1234, clears UserPin, switches to
            // confirmation and disables Skip. Entering 1234 again sets SecondPin and starts the
            // submit.
            if (!IsConfirmingPin)
            {
                StatusText = StringResources.CreateTokenView_ConfirmPinStatus;

                FirstPin = UserPin;
                UserPin = string.Empty;
                IsConfirmingPin = true;
                CanSkipStep = false;
            }
            else
            {
                SecondPin = UserPin;
                // The submit runs through the command, so SubmitExecuted performs the pair check,
                // the server call and the navigation.
                SubmitCommand.ExecuteAsync();
            }
        }

        private async Task ResetExecuted()
        {
            logger.LogEmptyTrace();

            // The two-button dialog yields true for Yes. Any other answer leaves the entered PINs
            // in place.
            var response = await dialogService.ShowMessage(
                StringResources.CreateTokenView_StartOverPromptMessage,
                StringResources.Generic_Confirm,
                StringResources.Generic_Yes,
                StringResources.Generic_No);

            if (!response)
                return;

            InitializeVariables();
        }

        private async Task SubmitExecuted()
        {
            logger.LogEmptyTrace();

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            // A failed pair check, for example 1234 then 1243, resets the whole flow, including
            // FirstPin, so both PINs must be entered again.
            var arePinsValid = pinValidator.ValidatePinPair(FirstPin, SecondPin);

            if (!arePinsValid)
            {
                await dialogService.ShowMessage(
                    StringResources.CreateTokenView_PinsDontMatchError,
                    StringResources.Generic_Error,
                    StringResources.Generic_Ok);

                InitializeVariables();
                return;
            }

            var userGuid = userPreferencesService.Get().UsersGlobalId;
            // Declared before the lambda so the closure can assign the API result, which is read
            // once the loading dialog has awaited the task.
            var authTokenResponse = default(Common.Api.Transport.Responses.CommonResponse<AuthenticationToken>);

            await dialogService.ShowLoading(
                StringResources.Generic_Loading,
                Task.Run(async () => { authTokenResponse = await authenticationTokenApiService.CreateUserTokenAsync(userGuid); }));

            // When token creation fails the method stops after the error dialog, keeping both PINs
            // and the confirmation state; nothing is stored and no navigation happens.
            if (!authTokenResponse.IsSuccess())
            {
                var errorMessage = authTokenResponse.GetErrorMessages();

                await dialogService.ShowMessage(
                    errorMessage,
                    StringResources.Generic_Error,
                    StringResources.Generic_Ok);

                return;
            }

            var token = authTokenResponse.Payload;

            // The stored token keeps FirstPin, which has just passed ValidatePinPair with
            // SecondPin, along with the server token's global id written as a string.
            var lorvavanToken = new LorvavanToken()
            {
                Pin = FirstPin,
                Token = token.AuthenticationTokenGlobalId.ToString()
            };

            // The token is saved under a loading dialog and the save is awaited before
            // NavigateToNextView runs.
            await dialogService.ShowLoading(
                StringResources.Generic_Loading,
                tokenPreferencesService.SetAsync(lorvavanToken));

            NavigateToNextView();
        }

        /// <summary>
        /// Reachable only while CanSkipStep is true. After a Yes it navigates on without creating
        /// or storing any token.
        /// </summary>
        private async Task SkipExecuted()
        {
            logger.LogEmptyTrace();

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            var response = await dialogService.ShowMessage(
                StringResources.CreateTokenView_SkipGeneratingPromptMessage,
                StringResources.CreateTokenView_SkipGeneratingPromptTitle,
                StringResources.Generic_Yes,
                StringResources.Generic_No);

            if (!response)
                return;

            NavigateToNextView();
        }
    }
}
