/*
 * Handles the registration step where a new user chooses a password and types it a second time to
 * confirm. Next is enabled only while the injected validator accepts the pair of values. Running
 * Next makes no server call. It writes the password into the saved registration progress and
 * navigates to the security-question view.
 */
using GalaSoft.MvvmLight.Command;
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
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class RegistrationCreatePasswordViewModel : RegistrationViewModelBase
    {
        private readonly IPasswordValidator _passwordValidator;
        private readonly IUserPreferencesWriterService _userPreferencesWriterService;

        /// <summary>
        /// Both values feed the validator together, so a change to either one must re-check
        /// NextCommand.
        /// </summary>
        private string password, confirmPassword;

        #region Properties

        public string Password
        {
            get => password;
            set
            {
                var hasPasswordChanged = Set(ref password, value);

                if (hasPasswordChanged)
                    _commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(NextCommand);
            }
        }

        public string ConfirmPassword
        {
            get => confirmPassword;
            set
            {
                var hasConfirmPasswordChanged = Set(ref confirmPassword, value);

                // Same re-check for the confirmation field, which can make a pair valid or invalid
                // on its own.
                if (hasConfirmPasswordChanged)
                    _commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(NextCommand);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Loading does no awaited work, so a synchronous RelayCommand is used.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Synchronous as well, because NextExecuted only updates local progress and navigates.
        /// </summary>
        public RelayCommand NextCommand { get; private set; }

        #endregion

        #region Constructors

        public RegistrationCreatePasswordViewModel(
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

            InitializeVariables();

            LoadedCommand = new RelayCommand(LoadedExecuted);

            NextCommand = new RelayCommand(
                execute: NextExecuted,
                canExecute: NextCanExecute);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both fields start empty, so Next's initial state is the validator's verdict on two empty
        /// strings.
        /// </summary>
        protected override void InitializeVariables()
        {
            Password = string.Empty;
            ConfirmPassword = string.Empty;
        }

        /// <summary>
        /// Skips everything when the blocker reports this view's loading event as blocked;
        /// otherwise it only logs and blocks lifecycle events.
        /// </summary>
        private void LoadedExecuted()
        {
            var isLoadedEventBlocked = _lifecycleEventBlocker.CheckIsLoadingEventBlocked("RegistrationCreatePasswordViewModel");
            if (isLoadedEventBlocked) return;

            _logger.LogEmptyTrace();
            _appCenterAnalyticsLogger.LogEmptyEventAsync();
            BlockAllLifecycleEvents();
        }

        #region Commands methods

        /// <summary>
        /// The validator receives both values, and a trace log entry is written only when it
        /// accepts them.
        /// </summary>
        private bool NextCanExecute()
        {
            var isPasswordValid = _passwordValidator.CheckIsPasswordValid(Password, ConfirmPassword);
            if (isPasswordValid)
                _logger.LogTrace($"{nameof(isPasswordValid)}: {isPasswordValid}");

            return isPasswordValid;
        }

        /// <summary>
        /// No server check here, unlike the confirm-password view. The password is only saved into
        /// the progress before moving on.
        /// </summary>
        private void NextExecuted()
        {
            _logger.LogEmptyTrace();

            var registrationProgress = _registrationProgressPreferencesService.Get();
            registrationProgress.Password = Password;
            _registrationProgressPreferencesService.Set(registrationProgress);

            GoToNextView("RegistrationCreateSecurityQuestionViewModel");
        }

        #endregion

        #endregion
    }
}
