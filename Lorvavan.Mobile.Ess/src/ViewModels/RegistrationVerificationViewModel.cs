/*
 * Runs the email step of registration. Next is enabled only while the email validator accepts the
 * typed address. Running Next sends the address to the registration API behind a loading dialog,
 * and the returned status picks one of four outcomes. Success opens a client picker; the chosen
 * client and the email are written into the stored registration progress before moving to the code
 * step. An already-registered user gets a message that leads to activation login, an unknown user
 * sets an inline error flag, and an unknown error shows the server's error text. Lifecycle
 * blocking from the base class makes the Loaded handler skip its logging until navigation lifts
 * the block.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Preferences;
using StringResources = Lorvavan.Mobile.Localization.StringResources;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class RegistrationVerificationViewModel : RegistrationViewModelBase
    {
        /// <summary>
        /// Read only when a client is chosen, to record whether the app is already activated in the
        /// saved progress.
        /// </summary>
        private readonly IActivationStateBusinessLogic _activationStateBusinessLogic;
        private readonly IEmailValidator _emailValidator;

        /// <summary>
        /// Bound to the entry field; InitializeVariables resets it to an empty string, which the
        /// validator then decides on for Next.
        /// </summary>
        private string emailAddress;
        private bool hasVerificationError;

        public string EmailAddress
        {
            get { return emailAddress; }

            set
            {
                // MvvmLight's Set returns true only when the new value differs, and raises
                // PropertyChanged in that case.
                bool isPropertyChanged = Set(ref emailAddress, value);

                // NextCanExecute reads EmailAddress, so Next is asked to re-evaluate its state
                // only when the text actually changed.
                if (isPropertyChanged)
                    _commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(NextCommand);
            }
        }

        /// <summary>
        /// Set to true only by a UserNotFound response, and cleared at the start of every Next and
        /// by InitializeVariables.
        /// </summary>
        public bool HasVerificationError
        {
            get { return hasVerificationError; }
            set { Set(ref hasVerificationError, value); }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand LoadedCommand { get; private set; }

        public AsyncCommand NextCommand { get; private set; }

        /// <summary>
        /// The base constructor runs first and creates CancelCommand and UnloadedCommand; this body
        /// then stores its own services, resets state and builds its two commands.
        /// </summary>
        public RegistrationVerificationViewModel(IActivationStateBusinessLogic activationStateBusinessLogic,
                                                 IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
                                                 ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser,
                                                 IDialogService dialogService,
                                                 IEmailValidator emailValidator,
                                                 IInitialUnauthenticatedViewRetriever initialUnauthenticatedViewRetriever,
                                                 ILifecycleEventBlocker lifecycleEventBlocker,
                                                 Bcl.Logging.ILogger logger,
                                                 INavigationService navigationService,
                                                 IUserRegistrationApiService userRegistrationApiService,
                                                 ILorvavanPreferencesService<RegistrationProgress> registrationProgressPreferencesService)
                                                 : base(appCenterAnalyticsLogger,
                                                        commandCanExecuteEventRaiser,
                                                        dialogService,
                                                        initialUnauthenticatedViewRetriever,
                                                        lifecycleEventBlocker,
                                                        logger,
                                                        navigationService,
                                                        userRegistrationApiService,
                                                        registrationProgressPreferencesService)
        {
            _activationStateBusinessLogic = activationStateBusinessLogic;
            _emailValidator = emailValidator;

            InitializeVariables();

            LoadedCommand = new GalaSoft.MvvmLight.Command.RelayCommand(LoadedExecuted);

            NextCommand = new AsyncCommand(NextExecuted, NextCanExecute, null, false, true);
        }

        /// <summary>
        /// Also called by the base class after an unblocked Unloaded event, so leaving the view
        /// clears the typed address and the error flag.
        /// </summary>
        protected override void InitializeVariables()
        {
            EmailAddress = string.Empty;

            HasVerificationError = false;
        }

        /// <summary>
        /// Callback for the action sheet shown on a Success response; it receives the tapped button
        /// text and the client list from that same response.
        /// </summary>
        private void OnClientSelected(bool isExistingPortalUser, string selectedClientName, System.Collections.Generic.List<Common.Mobile.Models.Api.Client> clients)
        {
            // A null or empty result, or the Cancel button's text, ends here: nothing is saved and
            // the view stays.
            if (string.IsNullOrEmpty(selectedClientName) || selectedClientName == StringResources.Generic_Cancel) return;

            // The tapped text is mapped back by name, so if two clients share a name the first in
            // the list is used; for clients "A" and "B", tapping "B" selects B.
            var selectedClient = clients.First(c => c.Name == selectedClientName);

            _logger.LogTrace($"Selected client: {selectedClient.GlobalIdentification} - {selectedClient.Name}");

            // The whole stored progress object is read, six fields are overwritten, and the object
            // is written back in full, so other stored fields keep their values.
            RegistrationProgress registrationProgress = _registrationProgressPreferencesService.Get();

            registrationProgress.IsAppActivated = _activationStateBusinessLogic.CheckIsAppActivated();
            registrationProgress.IsExistingPortalUser = isExistingPortalUser;
            registrationProgress.IsRegistering = true;
            registrationProgress.EmailAddress = EmailAddress;
            registrationProgress.SelectedClientGuid = selectedClient.GlobalIdentification;
            registrationProgress.SelectedClientName = selectedClient.Name;

            _registrationProgressPreferencesService.Set(registrationProgress);

            // GoToNextView lifts this view's loading and unloading blocks before navigating to the
            // code entry step.
            GoToNextView(nameof(RegistrationCodeViewModel));
        }

        /// <summary>
        /// After the first run, BlockAllLifecycleEvents blocks loading for this type's name, so
        /// later Loaded events return early until GoToNextView or UnblockAllLifecycleEvents lifts
        /// the block.
        /// </summary>
        private void LoadedExecuted()
        {
            bool isLoadingEventBlocked = _lifecycleEventBlocker.CheckIsLoadingEventBlocked(nameof(RegistrationVerificationViewModel));
            if (isLoadingEventBlocked) return;

            _logger.LogEmptyTrace();
            _appCenterAnalyticsLogger.LogEmptyEventAsync();

            BlockAllLifecycleEvents();
        }

        private bool NextCanExecute()
        {
            // The debug line is written only for a valid address; an invalid one just returns
            // false.
            var hasValidEmailAddress = _emailValidator.HasValidEmail(EmailAddress);

            if (hasValidEmailAddress)
                _logger.LogDebug($"{nameof(hasValidEmailAddress)}: {hasValidEmailAddress}");

            return hasValidEmailAddress;
        }

        /// <summary>
        /// The error flag is cleared first, so a previous UserNotFound result does not stay shown
        /// while the new request runs.
        /// </summary>
        private async Task NextExecuted()
        {
            _logger.LogEmptyTrace();
            _appCenterAnalyticsLogger.LogEmptyEventAsync();

            HasVerificationError = false;

            // Filled inside the Task.Run lambda passed to ShowLoading, then read after that await
            // returns.
            CommonResponse<UserRegistrationVerificationResponse> verificationApiResponse = null;

            await _dialogService.ShowLoading(StringResources.Generic_Loading,
                                             Task.Run(async () => verificationApiResponse = await _userRegistrationApiService.VerifyEmailAddressAsync(EmailAddress)));

            UserRegistrationVerificationResponse userRegistrationVerificationResponse = verificationApiResponse.Payload;

            switch (userRegistrationVerificationResponse.UserRegistrationVerificationStatus)
            {
                case UserRegistrationVerificationStatus.Success:

                    // Exactly one client selects the singular title; any other count, zero
                    // included, selects the plural one. For three clients the plural title is
                    // used.
                    string dialogMessage = userRegistrationVerificationResponse.Clients.Count == 1
                        ? StringResources.RegistrationVerificationView_SingleClientSelectionDialogTitle
                        : StringResources.RegistrationVerificationView_MultipleClientSelectionDialogTitle;

                    // The sheet's buttons are the client names, with Cancel as the dismiss option;
                    // the tapped text goes to OnClientSelected.
                    await _dialogService.ShowActionSheet(dialogMessage,
                                                         StringResources.Generic_Cancel,
                                                         (selectedClientName) => OnClientSelected(userRegistrationVerificationResponse.IsExistingPortalUser, selectedClientName, userRegistrationVerificationResponse.Clients),
                                                         userRegistrationVerificationResponse.Clients.Select(c => c.Name).ToArray());

                    break;

                case UserRegistrationVerificationStatus.UserAlreadyRegistered:

                    // Pressing OK navigates straight to activation login with its default
                    // parameters, not through GoToNextView, so this view's lifecycle blocks are
                    // left as they are.
                    await _dialogService.ShowMessage(StringResources.UserRegistrationVerificationStatus_UserAlreadyRegisteredDialogMessage,
                                                     StringResources.UserRegistrationVerificationStatus_UserAlreadyRegisteredDialogTitle,
                                                     StringResources.Generic_Ok,
                                                     () => _navigationService.NavigateTo(nameof(ActivationLoginViewModel), Lorvavan.Mobile.Ess.ViewModelParameters.ActivationLoginViewModelParameters.GetDefaultValues()));

                    break;

                case UserRegistrationVerificationStatus.UserNotFound:

                    // An unknown username is shown inline through HasVerificationError instead of
                    // a dialog.
                    HasVerificationError = true;

                    break;

                case UserRegistrationVerificationStatus.UnknownError:

                    // The error text comes from the response wrapper, not from the payload, and is
                    // inserted into the localized server-error format.
                    string errorMessage = verificationApiResponse.GetErrorMessages();

                    await _dialogService.ShowMessage(string.Format(StringResources.UserRegistrationVerificationStatus_ServerErrorFormat, errorMessage),
                                                     StringResources.Generic_ServerError,
                                                     StringResources.Generic_Ok,
                                                     (Action)null);

                    break;

                // Any status value other than the four handled here throws out of the command.
                default:
                    throw new NotSupportedException($"Unhandled case {userRegistrationVerificationResponse.UserRegistrationVerificationStatus}");
            }
        }
    }
}
