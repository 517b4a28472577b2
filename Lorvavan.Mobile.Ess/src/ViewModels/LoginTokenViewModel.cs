/*
 * Backs the PIN login screen that uses a stored token. Submit is enabled for any non-empty
 * UserPin. It then checks the PIN's format with the validator and compares it with the PIN saved
 * in the stored token. Only after both checks does it log in: by credentials for SSO clients, or
 * with the stored token otherwise. Success hands off to the authenticated-view navigator, and a
 * password-reset status goes to the reset view with the stored login name. A failed check shows an
 * error dialog and stops. Loading with automatic login prefills the PIN from the stored token, and
 * unloading clears it.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Ess.ViewModels
{
	public class LoginTokenViewModel : ViewModelBase
    {
        #region Private variables

        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IAuthenticationExecutor authenticationExecutor;
        private readonly IPinValidator pinValidator;
        private readonly IAsyncLorvavanPreferencesService<LorvavanToken> tokenPreferencesService;
        private readonly IInitialAuthenticatedViewNavigator initialAuthenticatedViewNavigator;
        private readonly IUserPreferencesReaderService userPreferencesReaderService;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;

        #endregion

        #region Binding Properties

        private string userPin;
        public string UserPin
        {
            get => userPin;
            set => Set(ref userPin, value);
        }

        #endregion

        #region Command Properties

        public AsyncCommand<LoginTokenViewModelParameters> LoadedCommand { get; private set; }
        public RelayCommand UnloadedCommand { get; private set; }
        public AsyncCommand SubmitCommand { get; private set; }
        public RelayCommand UsePasswordCommand { get; private set; }
        public RelayCommand RegisterCommand { get; private set; }

        #endregion

        public LoginTokenViewModel(IAppCenterAnalyticsLogger acal,
            IAuthenticationExecutor ae,
            IPinValidator pv,
            IAsyncLorvavanPreferencesService<LorvavanToken> tps,
            IInitialAuthenticatedViewNavigator iavn,
            IUserPreferencesReaderService uprs,
            INavigationService ns,
            IDialogService ds,
            ILogger l)
        {
            appCenterAnalyticsLogger = acal;
            authenticationExecutor = ae;
            pinValidator = pv;
            tokenPreferencesService = tps;
            initialAuthenticatedViewNavigator = iavn;
            userPreferencesReaderService = uprs;
            navigationService = ns;
            dialogService = ds;
            logger = l;
            
            InitializeVariables();
            
            LoadedCommand = new AsyncCommand<LoginTokenViewModelParameters>(LoadedExecuted, null, null, false, true);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
            SubmitCommand = new AsyncCommand(SubmitExecuted, SubmitCanExecute);
            UsePasswordCommand = new RelayCommand(UsePasswordExecuted);
            RegisterCommand = new RelayCommand(RegisterExecuted);
        }
        
        private void InitializeVariables()
        {
            UserPin = string.Empty;
        }
        
        #region Command methods

        /// <summary>
        /// Only emptiness matters here. Whether the PIN is well formed is decided later, at submit
        /// time, by the PIN validator.
        /// </summary>
        private bool SubmitCanExecute()
        {
            return !string.IsNullOrEmpty(UserPin);
        }

        private async Task LoadedExecuted(LoginTokenViewModelParameters ltvmp)
        {
            logger.LogTrace(ltvmp?.ToString() ?? "NULL");

            appCenterAnalyticsLogger.LogEventAsync($"Parameter values: {(ltvmp == null ? "NULL" : ltvmp.ToString())}");

            // Without parameters, or when automatic login is off, UserPin keeps the empty value
            // set at construction or unload.
            if (ltvmp == null || !ltvmp.UseAutomaticLogin)
            {
                return;
            }

            // Only the PIN is prefilled from the stored token. Login itself is not started here,
            // so the user must still submit.
            LorvavanToken token = await tokenPreferencesService.GetAsync();
            UserPin = token.Pin;
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();

            InitializeVariables();
        }

        private async Task SubmitExecuted()
        {
            logger.LogEmptyTrace();

            // Check that pin is valid
            bool isPinValid = pinValidator.ValidatePin(UserPin);
            // A malformed PIN is rejected before the stored token is read, so the token comparison
            // runs only for PINs that pass validation.
            if (!isPinValid)
            {
                logger.LogError("PIN is invalid");

                await dialogService.ShowMessage(StringResources.Generic_PinValidationError, StringResources.Generic_Error, StringResources.Generic_Ok);
                return;
            }

            // Check that pin matches original pin
            LorvavanToken token = await tokenPreferencesService.GetAsync();
            // The string != comparison is ordinal and exact. For example, "1234" and "1234 " count
            // as different, so the second would get the incorrect-PIN dialog.
            if (UserPin != token.Pin)
            {
                logger.LogError("PIN is incorrect");

                await dialogService.ShowMessage(StringResources.LoginTokenView_IncorrectPinError, StringResources.Generic_Error, StringResources.Generic_Ok);
                return;
            }

            // Attempt login
            bool isSsoClient = userPreferencesReaderService.GetIsSsoClient();
            // SSO clients call the parameterless credentials login. All other clients send the
            // Token saved alongside the matched PIN.
            AuthenticationStatus authenticationStatus = isSsoClient
                ? await authenticationExecutor.ExecuteCredentialsLoginAsync()
                : await authenticationExecutor.ExecuteTokenLoginAsync(token.Token);

            // Other statuses lead to no navigation and no dialog here, leaving the user on the PIN
            // screen.
            if (authenticationStatus.IsSuccessful())
            {
                initialAuthenticatedViewNavigator.NavigateToInitialView();
            }
            else if (authenticationStatus.IsPasswordResetRequired())
            {
                // This screen has no username field, so the reset view gets the login name stored
                // in preferences.
                string loginName = userPreferencesReaderService.GetLoginName();

                navigationService.NavigateTo("ResetPasswordViewModel", loginName);
            }
        }

        private void UsePasswordExecuted()
        {
            logger.LogEmptyTrace();

            // The analytics event is not awaited, so navigation proceeds at once. The switch to
            // password login is recorded as the user cancelling the token prompt.
            appCenterAnalyticsLogger.LogEventAsync("User cancelled token prompt");

            navigationService.NavigateTo("LoginCredentialsViewModel");
        }

        public void RegisterExecuted()
        {
            logger.LogEmptyTrace();

            // Registration opens the same steps view that the credentials screen uses.
            navigationService.NavigateTo("RegistrationStepsViewModel");
        }

        #endregion
    }
}
