/*
 * Runs the account activation sign-in screen. It holds the typed username and password, enables
 * sign-in only while the credentials validator accepts them, and authenticates through the
 * authentication executor. LoadedExecuted and UnloadedExecuted bracket the screen through the
 * lifecycle event blocker, keyed by this class's name. Every navigation away goes through
 * GoToNextView so that the later unload is not ignored. When the navigation parameters ask for
 * automatic login, stored credentials are filled in and sign-in starts at once, and a username
 * flagged as a test user switches the stored and live connection to the beta server before
 * authenticating.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Models.Api;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class ActivationLoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed with the method name to each trace and analytics call as the source location.
        /// </summary>
        private const string SourceFilePath = "/Users/builduser/BuildAgent/work/b10b73a2f6da4c46/src/ESS/Lorvavan.Mobile.Ess/ViewModels/ActivationLoginViewModel.cs";

        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IAuthenticationExecutor authenticationExecutor;
        private readonly ILifecycleEventBlocker lifecycleEventBlocker;
        private readonly ICredentialsValidator credentialsValidator;
        private readonly ITestUserValidator testUserValidator;
        private readonly IConnectionInformationPreferencesWriterService connectionInformationPreferencesWriterService;
        private readonly IApiConnectionUpdater apiConnectionUpdater;
        private readonly IServerSelector serverSelector;
        private readonly IDialogService dialogService;
        private readonly INavigationService navigationService;
        private readonly ILogger logger;
        /// <summary>
        /// The setters call it through ?. so a null raiser only skips the can-execute refresh.
        /// </summary>
        private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        private readonly IUserPreferencesReaderService userPreferencesReaderService;

        private string username;
        private string password;

        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                // Set returns true only when the value actually changes, so SignInCommand's
                // can-execute is re-queried once per real edit and not for a repeated identical
                // assignment.
                var hasChanged = Set(nameof(Username), ref username, value);
                if (hasChanged) commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(SignInCommand);
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                var hasChanged = Set(nameof(Password), ref password, value);
                if (hasChanged) commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(SignInCommand);
            }
        }

        public RelayCommand<ActivationLoginViewModelParameters> LoadedCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public AsyncCommand SignInCommand { get; private set; }

        public RelayCommand ForgotPasswordCommand { get; private set; }

        public RelayCommand RegisterCommand { get; set; }

        public ActivationLoginViewModel(IAppCenterAnalyticsLogger acal, IAuthenticationExecutor ae, ILifecycleEventBlocker leb, ICredentialsValidator cv, ITestUserValidator tuv, IConnectionInformationPreferencesWriterService cipws, IApiConnectionUpdater acu, IServerSelector ss, IDialogService ds, INavigationService ns, ILogger l, ICommandCanExecuteEventRaiser cceer, IUserPreferencesReaderService uprs)
        {
            appCenterAnalyticsLogger = acal;
            authenticationExecutor = ae;
            lifecycleEventBlocker = leb;
            credentialsValidator = cv;
            testUserValidator = tuv;
            connectionInformationPreferencesWriterService = cipws;
            apiConnectionUpdater = acu;
            serverSelector = ss;
            dialogService = ds;
            navigationService = ns;
            logger = l;
            commandCanExecuteEventRaiser = cceer;
            userPreferencesReaderService = uprs;

            // This runs before the commands are assigned, so the setters' refresh calls made here
            // pass SignInCommand while it is still null.
            InitializeVariables();

            LoadedCommand = new RelayCommand<ActivationLoginViewModelParameters>(LoadedExecuted);

            UnloadedCommand = new RelayCommand(UnloadedExecuted);

            SignInCommand = new AsyncCommand(SignInExecuted, SignInCanExecute);

            ForgotPasswordCommand = new RelayCommand(ForgotPasswordExecuted);

            RegisterCommand = new RelayCommand(RegisterExecuted);
        }

        /// <summary>
        /// Clears the credentials to empty strings rather than null. It is used at construction and
        /// again by UnloadedExecuted, so a screen shown again starts blank.
        /// </summary>
        private void InitializeVariables()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(InitializeVariables));
            Username = string.Empty;
            Password = string.Empty;
        }

        private void GoToNextView(string pageKey)
        {
            GoToNextView(pageKey, null);
        }

        /// <summary>
        /// Both events are unblocked before navigating so the Unloaded that follows is no longer
        /// skipped; UnloadedExecuted then releases the startup, sleep and resume blocks and clears
        /// the credentials.
        /// </summary>
        private void GoToNextView(string pageKey, object parameter)
        {
            lifecycleEventBlocker.UnblockLoadingEvent(nameof(ActivationLoginViewModel));
            lifecycleEventBlocker.UnblockUnloadingEvent(nameof(ActivationLoginViewModel));

            navigationService.NavigateTo(pageKey, parameter);
        }

        /// <summary>
        /// Re-evaluated whenever Username or Password changes, through the setters' refresh calls.
        /// </summary>
        private bool SignInCanExecute()
        {
            return credentialsValidator.CheckHasCredentials(Username, Password);
        }

        private void LoadedExecuted(ActivationLoginViewModelParameters alvmp)
        {
            // Once this view has blocked its own loading event, further Loaded calls return here.
            // The blocks and automatic login are therefore applied once, until GoToNextView or
            // UnloadedExecuted unblocks the event.
            var isLoadingEventBlocked = lifecycleEventBlocker.CheckIsLoadingEventBlocked(nameof(ActivationLoginViewModel));
            if (isLoadingEventBlocked) return;

            logger.LogTrace(alvmp?.ToString() ?? string.Empty, SourceFilePath, nameof(LoadedExecuted));
            appCenterAnalyticsLogger.LogEventAsync($"Parameter Values: {alvmp}", SourceFilePath, nameof(LoadedExecuted));

            // These app-level blocks stay in place while this screen is up and are released only
            // in UnloadedExecuted.
            lifecycleEventBlocker.BlockStartupSteps();
            lifecycleEventBlocker.BlockSleepSteps();
            lifecycleEventBlocker.BlockResumeSteps();

            lifecycleEventBlocker.BlockLoadingEvent(nameof(ActivationLoginViewModel));
            lifecycleEventBlocker.BlockUnloadingEvent(nameof(ActivationLoginViewModel));

            // Automatic login needs non-null parameters with UseAutomaticLogin set; otherwise the
            // handler stops here and sign-in waits for the user.
            if (alvmp is null || !alvmp.UseAutomaticLogin) return;

            Username = userPreferencesReaderService.GetLoginName();
            // The secure read runs on the thread pool, so its continuations do not need this
            // thread while it waits for the stored password.
            Password = Task.Run(() => userPreferencesReaderService.GetPasswordAsync()).GetAwaiter().GetResult();

            // Started without awaiting, so this handler returns while authentication and any
            // navigation carry on.
            SignInCommand.ExecuteAsync();
        }

        private void UnloadedExecuted()
        {
            // The unloading event stays blocked from LoadedExecuted until GoToNextView clears it,
            // so only an unload after navigating away from this view runs the cleanup below.
            var isUnloadingEventBlocked = lifecycleEventBlocker.CheckIsUnloadingEventBlocked(nameof(ActivationLoginViewModel));
            if (isUnloadingEventBlocked) return;

            logger.LogEmptyTrace(SourceFilePath, nameof(UnloadedExecuted));

            InitializeVariables();

            lifecycleEventBlocker.UnblockStartupSteps();
            lifecycleEventBlocker.UnblockSleepSteps();
            lifecycleEventBlocker.UnblockResumeSteps();

            lifecycleEventBlocker.UnblockLoadingEvent(nameof(ActivationLoginViewModel));
            lifecycleEventBlocker.UnblockUnloadingEvent(nameof(ActivationLoginViewModel));
        }

        private async Task SignInExecuted()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(SignInExecuted));

            var isTestUser = testUserValidator.IsTestUser(Username);

            // The beta hostname and portal host are persisted in the connection preferences and
            // pushed to the live API connection before the authentication call, so that call
            // already targets them.
            if (isTestUser)
            {
                var stagingServerUrl = serverSelector.BetaServerUrl;
                var stagingPortalHost = serverSelector.BetaDefaultPortalHost;

                connectionInformationPreferencesWriterService.SetHostname(stagingServerUrl);
                connectionInformationPreferencesWriterService.SetPortalHost(stagingPortalHost);

                apiConnectionUpdater.UpdateServerUrl(stagingServerUrl);
                apiConnectionUpdater.UpdatePortalHost(stagingPortalHost);
            }

            var authenticationStatus = await authenticationExecutor.ExecuteActivationLoginAsync(Username, Password);

            // Only these two statuses navigate, and the password-reset case passes the username to
            // the reset screen. Any other status leaves the screen and the entered credentials as
            // they are.
            if (authenticationStatus.IsSuccessful())
                GoToNextView(nameof(ActivationStepsViewModel));
            else if (authenticationStatus.IsPasswordResetRequired())
                GoToNextView(nameof(ResetPasswordViewModel), Username);
        }

        private void ForgotPasswordExecuted()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(ForgotPasswordExecuted));
            GoToNextView(nameof(ForgotPasswordRequestViewModel));
        }

        private void RegisterExecuted()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(RegisterExecuted));
            GoToNextView(nameof(RegistrationStepsViewModel));
        }
    }
}
