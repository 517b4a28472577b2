/*
 * Backs the username and password login screen. Username and Password are bindable, and each real
 * change asks the raiser to re-evaluate LogInCommand, which is enabled only when the credentials
 * validator reports that both are present. On load, the stored user's login name is prefilled.
 * When the parameters request automatic login, the stored password is also filled in and login
 * starts at once. A successful login moves to the token setup view, a password-reset status moves
 * to the reset view with the username, and unloading clears both fields.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class LoginCredentialsViewModel : ViewModelBase
    {
        #region Private variables

        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IAuthenticationExecutor authenticationExecutor;
        private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        private readonly ILorvavanPreferencesService<User> userPreferencesService;
        private readonly ICredentialsValidator credentialsValidator;
        private readonly INavigationService navigationService;
        private readonly ILogger logger;

        #endregion

        #region Binding Properties

        private string username;
        public string Username
        {
            get => username;
            set
            {
                // Set returns true only when the new value differs from the stored one, so writing
                // the same text again raises nothing.
                bool isChanged = Set(ref username, value);

                if (isChanged)
                {
                    commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(LogInCommand);
                }
            }
        }

        private string password;
        public string Password
        {
            get => password;
            set
            {
                bool isChanged = Set(ref password, value);

                if (isChanged)
                {
                    commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(LogInCommand);
                }
            }
        }
        #endregion

        #region Command Properties

        public RelayCommand<LoginCredentialsViewModelParameters> LoadedCommand { get; private set; }
        public RelayCommand UnloadedCommand { get; private set; }
        public AsyncCommand LogInCommand { get; private set; }
        public RelayCommand ForgotPasswordCommand { get; private set; }
        public RelayCommand RegisterCommand { get; private set; }

        #endregion

        public LoginCredentialsViewModel(IAppCenterAnalyticsLogger acal,
            IAuthenticationExecutor ae,
            ICommandCanExecuteEventRaiser cceer,
            ILorvavanPreferencesService<User> ups,
            ICredentialsValidator cv,
            INavigationService ns,
            ILogger l)
        {
            appCenterAnalyticsLogger = acal;
            authenticationExecutor = ae;
            commandCanExecuteEventRaiser = cceer;
            userPreferencesService = ups;
            credentialsValidator = cv;
            navigationService = ns;
            logger = l;

            // This runs before the commands are created. The first writes to Username and Password
            // go from null to empty, which counts as a change, so at that point the raiser is
            // handed a LogInCommand that is still null.
            InitializeVariables();

            LoadedCommand = new RelayCommand<LoginCredentialsViewModelParameters>(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
            LogInCommand = new AsyncCommand(LoginExecuted, LoginCanExecute);
            ForgotPasswordCommand = new RelayCommand(ForgotPasswordExecuted);
            RegisterCommand = new RelayCommand(RegisterExecuted);
        }

        private void InitializeVariables()
        {
            logger.LogEmptyTrace();

            Username = string.Empty;
            Password = string.Empty;
        }

        #region Command methods

        /// <summary>
        /// The decision is left entirely to the validator. The screen adds no length or format rule
        /// of its own.
        /// </summary>
        private bool LoginCanExecute()
        {
            bool result = credentialsValidator.CheckHasCredentials(Username, Password);

            return result;
        }

        private void LoadedExecuted(LoginCredentialsViewModelParameters lcvmp)
        {
            logger.LogTrace(lcvmp?.ToString() ?? "NULL");

            // The analytics call is not awaited, so loading continues without waiting for it.
            appCenterAnalyticsLogger.LogEventAsync($"Parameter Values: {(lcvmp == null ? "NULL" : lcvmp.ToString())}");

            User user = userPreferencesService.Get();
            // The stored login name is copied in on every load, whether or not automatic login is
            // requested.
            Username = user.LoginName;

            // Without parameters, or when automatic login is off, Password stays as
            // InitializeVariables left it: empty after construction or unload.
            if (lcvmp == null || !lcvmp.UseAutomaticLogin)
            {
                return;
            }

            Password = user.Password;
            // Password is set first, so the credentials are complete before login starts. The call
            // is not awaited, because this handler is synchronous.
            LogInCommand.ExecuteAsync();
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();

            // Clearing the fields on unload means a returning screen does not show the previous
            // password.
            InitializeVariables();
        }

        private async Task LoginExecuted()
        {
            logger.LogEmptyTrace();

            // Any status that is neither successful nor reset-required causes no navigation, so
            // the user stays on this screen.
            AuthenticationStatus authenticationStatus = await authenticationExecutor.ExecuteCredentialsLoginAsync(Username, Password);
            if (authenticationStatus.IsSuccessful())
            {
                navigationService.NavigateTo("ModifyTokenViewModel");
            }
            else if (authenticationStatus.IsPasswordResetRequired())
            {
                // The typed username travels as the navigation parameter so the reset view knows
                // which account to reset.
                navigationService.NavigateTo("ResetPasswordViewModel", Username);
            }
        }

        private void ForgotPasswordExecuted()
        {
            navigationService.NavigateTo("ForgotPasswordRequestViewModel");
        }

        private void RegisterExecuted()
        {
            logger.LogEmptyTrace();

            navigationService.NavigateTo("RegistrationStepsViewModel");
        }

        #endregion
    }
}
