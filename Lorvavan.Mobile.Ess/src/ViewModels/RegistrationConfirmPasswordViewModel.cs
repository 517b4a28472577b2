/*
 * Handles the registration step for a user flagged as an existing portal user, who enters their
 * current password. Next is enabled only while the injected password validator accepts the typed
 * value. When Next runs, the API verifies that password against the email saved in the
 * registration progress. A rejection shows the server's first message and keeps the user here. An
 * acceptance stores the password in the progress and navigates to the finalize view.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class RegistrationConfirmPasswordViewModel : RegistrationViewModelBase
    {
        private readonly IPasswordValidator _passwordValidator;
        private readonly IUserPreferencesWriterService _userPreferencesWriterService;

        private string password;

        #region Properties

        public string Password
        {
            get => password;
            set
            {
                // Only a real change re-raises CanExecuteChanged, so NextCanExecute is re-run as
                // the user types.
                var hasPasswordChanged = Set(ref password, value);

                if (hasPasswordChanged)
                    _commandCanExecuteEventRaiser?.RaiseCanExecuteChanged<object>(NextCommand);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// A synchronous RelayCommand suffices here because loading does no awaited work.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        public AsyncCommand NextCommand { get; private set; }

        #endregion

        #region Constructors

        public RegistrationConfirmPasswordViewModel(
            IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
            ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser,
            IDialogService dialogService,
            IInitialUnauthenticatedViewRetriever initialUnauthenticatedViewRetriever,
            ILifecycleEventBlocker lifecycleEventBlocker,
            ILogger logger,
            INavigationService navigationService,
            IPasswordValidator passwordValidator,
            IUserPreferencesWriterService userPreferencesWriterService,
            IUserRegistrationApiService userRegistrationApiService,
            ILorvavanPreferencesService<RegistrationProgress> registrationProgressPreferencesService)
            : base(
                appCenterAnalyticsLogger,
                commandCanExecuteEventRaiser,
                dialogService,
                initialUnauthenticatedViewRetriever,
                lifecycleEventBlocker,
                logger,
                navigationService,
                userRegistrationApiService,
                registrationProgressPreferencesService)
        {
            _passwordValidator = passwordValidator;
            _userPreferencesWriterService = userPreferencesWriterService;

            // Starts with an empty password, so Next's initial state depends on how the validator
            // treats an empty string.
            InitializeVariables();

            LoadedCommand = new RelayCommand(LoadedExecuted);

            NextCommand = new AsyncCommand(
                execute: NextExecuted,
                canExecute: NextCanExecute);
        }

        #endregion

        #region Methods

        protected override void InitializeVariables()
            => Password = string.Empty;

        /// <summary>
        /// Skips everything when the blocker reports this view's loading event as blocked;
        /// otherwise it only logs and blocks lifecycle events, with no API call.
        /// </summary>
        private void LoadedExecuted()
        {
            var isLoadedEventBlocked = _lifecycleEventBlocker.CheckIsLoadingEventBlocked("RegistrationConfirmPasswordViewModel");
            if (isLoadedEventBlocked) return;

            _logger.LogEmptyTrace();
            _appCenterAnalyticsLogger.LogEmptyEventAsync();
            BlockAllLifecycleEvents();
        }

        #region Commands methods

        /// <summary>
        /// Reports the validator's verdict and writes a debug log entry only when that verdict is
        /// valid.
        /// </summary>
        private bool NextCanExecute()
        {
            var isPasswordValid = _passwordValidator.CheckIsPasswordValid(Password);
            if (isPasswordValid)
                _logger.LogDebug($"{nameof(isPasswordValid)}: {isPasswordValid}");

            return isPasswordValid;
        }

        /// <summary>
        /// Verifies the password with the API under a loading overlay and either stops with an
        /// error dialog or saves the password and navigates.
        /// </summary>
        private async Task NextExecuted()
        {
            _logger.LogEmptyTrace();

            var registrationProgress = _registrationProgressPreferencesService.Get();

            CommonResponse<bool> passwordVerificationResponse = null;
            await _dialogService.ShowLoading(
                StringResources.Generic_Loading,
                Task.Run(async () =>
                {
                    // The Password property is read inside the background task, so it uses the
                    // value present when the task runs.
                    passwordVerificationResponse = await _userRegistrationApiService.VerifyUserPasswordAsync(registrationProgress.EmailAddress, Password);
                }));

            // The decision rests on the boolean Payload, not on IsSuccess; a false payload shows
            // the first entry of Messages as the dialog text.
            if (!passwordVerificationResponse.Payload)
            {
                var errorMessage = passwordVerificationResponse.Messages[0];
                await _dialogService.ShowMessage(
                    errorMessage,
                    StringResources.PasswordConfirmationView_PasswordVerificationFailedDialogTitle,
                    StringResources.Generic_Ok);

                return;
            }

            // The password is written into the saved progress only after the server accepted it,
            // then persisted before navigating.
            registrationProgress.Password = Password;
            _registrationProgressPreferencesService.Set(registrationProgress);

            GoToNextView("RegistrationFinalizeViewModel");
        }

        #endregion

        #endregion
    }
}
