/*
 * Changes the password of the account whose login name arrives through LoadedCommand, then signs
 * in again with the new password. The view fires LoadedCommand first, which stores the login name.
 * Each edit to the three password fields makes SubmitPasswordResetCommand re-check them through
 * the password validator. On submit, the login name and the three passwords go to the
 * authentication API behind a loading dialog. A successful status saves the new credentials and
 * navigates after the dialog is confirmed; any other status shows a mapped error message.
 * UnloadedCommand resets all inputs.
 */
using System;
using System.Linq;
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
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    /// <summary>
    /// Lets a signed-in user change the password, stores the new credentials and then logs in again
    /// automatically.
    /// </summary>
    public class ResetPasswordViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        /// <summary>
        /// These services are set once in the constructor and never reassigned.
        /// _activationStateBusinessLogic only decides which login screen follows a successful
        /// change.
        /// </summary>
        private readonly IActivationStateBusinessLogic _activationStateBusinessLogic;
        private readonly IAppCenterAnalyticsLogger _appCenterAnalyticsLogger;
        private readonly IAuthenticationApiService _authenticationApiService;
        private readonly ICommandCanExecuteEventRaiser _commandCanExecuteEventRaiser;
        private readonly IDialogService _dialogService;
        private readonly ILogger _logger;
        private readonly INavigationService _navigationService;
        private readonly IPasswordValidator _passwordValidator;
        private readonly IUserPreferencesWriterService _userPreferencesWriterService;

        /// <summary>
        /// Has no public property and no command re-check. LoadedExecuted sets it and
        /// InitializeVariables resets it to empty, so a submit before Loaded sends an empty login
        /// name.
        /// </summary>
        private string loginName;
        private string oldPassword;
        private string newPassword1;
        private string newPassword2;

        public string OldPassword
        {
            get { return oldPassword; }

            set
            {
                // Set reports whether the value actually changed, and only then is the submit
                // command asked to run SubmitPasswordResetCanExecute again. The null-conditional
                // skips that step if no raiser was injected.
                bool isPropertyChanged = Set(ref oldPassword, value);

                if (isPropertyChanged)
                    _commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(SubmitPasswordResetCommand);
            }
        }

        public string NewPassword1
        {
            get { return newPassword1; }

            set
            {
                // NewPassword1 is the value saved as the stored password once the server reports
                // success.
                bool isPropertyChanged = Set(ref newPassword1, value);

                if (isPropertyChanged)
                    _commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(SubmitPasswordResetCommand);
            }
        }

        public string NewPassword2
        {
            get { return newPassword2; }

            set
            {
                // NewPassword2 is passed to the validator and to the server but is never stored.
                bool isPropertyChanged = Set(ref newPassword2, value);

                if (isPropertyChanged)
                    _commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(SubmitPasswordResetCommand);
            }
        }

        /// <summary>
        /// Unlike UnloadedCommand, LoadedCommand takes a string parameter: the login name.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<string> LoadedCommand { get; private set; }
        public GalaSoft.MvvmLight.Command.RelayCommand UnloadedCommand { get; private set; }

        public AsyncCommand SubmitPasswordResetCommand { get; private set; }

        public ResetPasswordViewModel(IActivationStateBusinessLogic asbl,
                                      IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
                                      IAuthenticationApiService authenticationApiService,
                                      ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser,
                                      IDialogService dialogService,
                                      ILogger logger,
                                      INavigationService navigationService,
                                      IPasswordValidator passwordValidator,
                                      IUserPreferencesWriterService userPreferencesWriterService)
        {
            _activationStateBusinessLogic = asbl;
            _appCenterAnalyticsLogger = appCenterAnalyticsLogger;
            _authenticationApiService = authenticationApiService;
            _commandCanExecuteEventRaiser = commandCanExecuteEventRaiser;
            _dialogService = dialogService;
            _logger = logger;
            _navigationService = navigationService;
            _passwordValidator = passwordValidator;
            _userPreferencesWriterService = userPreferencesWriterService;

            InitializeVariables();

            LoadedCommand = new GalaSoft.MvvmLight.Command.RelayCommand<string>(LoadedExecuted);
            UnloadedCommand = new GalaSoft.MvvmLight.Command.RelayCommand(UnloadedExecuted);
            // SubmitPasswordResetCommand is enabled only while the validator accepts all three
            // password fields; each field setter raises the re-check.
            SubmitPasswordResetCommand = new AsyncCommand(SubmitPasswordResetExecuted, SubmitPasswordResetCanExecute, null, false, false);
        }

        /// <summary>
        /// The passwords are reset through their setters, so bindings receive change notifications
        /// and the submit re-check is raised. loginName is written straight to its field.
        /// </summary>
        private void InitializeVariables()
        {
            loginName = string.Empty;

            OldPassword = string.Empty;
            NewPassword1 = string.Empty;
            NewPassword2 = string.Empty;
        }

        /// <summary>
        /// Returns null only for success; any status not listed throws.
        /// </summary>
        private string GetResetPasswordErrorMessage(ResetPasswordStatus resetPasswordStatus)
        {
            // SubmitPasswordResetExecuted handles Success in its own branch, so the null result
            // only comes back from a direct call with Success.
            switch (resetPasswordStatus)
            {
                case ResetPasswordStatus.Success:
                    return null;

                case ResetPasswordStatus.OldPasswordIncorrect:
                    return StringResources.ResetPasswordView_OldPasswordIncorrectDialogMessage;

                case ResetPasswordStatus.NewPasswordDoesNotMeetRequirements:
                    return StringResources.ResetPasswordView_NewPasswordDoesNotMeetRequirementsDialogMessage;

                case ResetPasswordStatus.UnknownError:
                    return StringResources.ResetPasswordView_UnknownErrorDialogMessage;

                default:
                    throw new NotSupportedException($"Unhandled case: {resetPasswordStatus}");
            }
        }

        /// <summary>
        /// Runs whenever a password setter raises the re-check, and its result enables or disables
        /// the submit command. Only a passing result is logged.
        /// </summary>
        private bool SubmitPasswordResetCanExecute()
        {
            var isPasswordValid = _passwordValidator.CheckIsPasswordValid(OldPassword, NewPassword1, NewPassword2);

            if (isPasswordValid)
                _logger.LogTrace($"{nameof(isPasswordValid)} = {isPasswordValid}");

            return isPasswordValid;
        }

        /// <summary>
        /// The login name arrives as the Loaded command parameter and is the account whose password
        /// is changed.
        /// </summary>
        private void LoadedExecuted(string loginName)
        {
            _logger.LogTrace($"loginName: {loginName}");
            _appCenterAnalyticsLogger.LogEmptyEventAsync();

            // this. separates the field from the parameter of the same name. Each Loaded event
            // overwrites the stored name, including with null if the parameter is null.
            this.loginName = loginName;
        }

        /// <summary>
        /// Inputs and the login name are cleared on unload, so passwords do not persist into the
        /// next visit.
        /// </summary>
        private void UnloadedExecuted()
        {
            _logger.LogEmptyTrace();

            // Reuses the constructor's reset, so the cleared fields also raise the submit
            // re-check.
            InitializeVariables();
        }

        private async Task SubmitPasswordResetExecuted()
        {
            _logger.LogEmptyTrace();
            _appCenterAnalyticsLogger.LogEmptyEventAsync();

            Common.Api.Transport.Responses.CommonResponse<ResetPasswordStatus> resetPasswordResponse = null;

            // The loading dialog awaits the worker task. The lambda reads loginName and the
            // password properties when the task runs, and its response is read only after the
            // await has finished.
            await _dialogService.ShowLoading(StringResources.Generic_Loading,
                                             Task.Run(async () => resetPasswordResponse = await _authenticationApiService.ResetUserPasswordAsync(loginName, OldPassword, NewPassword1, NewPassword2)));

            // A missing response is treated as UnknownError, so the error dialog is shown instead
            // of a null dereference.
            ResetPasswordStatus resetPasswordStatus = resetPasswordResponse?.Payload ?? ResetPasswordStatus.UnknownError;

            // Success has its own branch and every other status falls to default. An unlisted
            // status then makes GetResetPasswordErrorMessage throw NotSupportedException.
            switch (resetPasswordStatus)
            {
                case ResetPasswordStatus.Success:

                    // The stored credentials are replaced only after the server confirms, so the
                    // automatic login uses the new password.
                    _userPreferencesWriterService.SetLoginName(loginName);
                    // The password write is awaited so it completes before the dialog and the
                    // automatic login that follows.
                    await _userPreferencesWriterService.SetPasswordAsync(NewPassword1);

                    var isAppActivated = _activationStateBusinessLogic.CheckIsAppActivated();

                    // An activated app logs in through the credentials screen, otherwise through
                    // activation login; both with automatic login switched on.
                    NavigationRequest navigationRequest = isAppActivated
                        ? new NavigationRequest(nameof(LoginCredentialsViewModel), new LoginCredentialsViewModelParameters { UseAutomaticLogin = true })
                        : new NavigationRequest(nameof(ActivationLoginViewModel), new ActivationLoginViewModelParameters { UseAutomaticLogin = true });

                    // Navigation runs only in the dialog callback, after the user confirms. The
                    // captured navigationRequest carries the page key and parameters chosen above.
                    await _dialogService.ShowMessage(StringResources.ResetPasswordView_SuccessDialogMessage,
                                                     StringResources.ResetPasswordView_SuccessDialogTitle,
                                                     StringResources.Generic_Ok,
                                                     () => _navigationService.NavigateTo(navigationRequest.PageKey, navigationRequest.Parameter));

                    break;

                default:
                    // For example, OldPasswordIncorrect maps to the old-password message, and a
                    // null response, already turned into UnknownError, maps to the unknown-error
                    // message.
                    var errorMessage = GetResetPasswordErrorMessage(resetPasswordStatus);

                    // For the requirements failure, the first server message is appended on a new
                    // line to say which rule failed.
                    if (resetPasswordStatus == ResetPasswordStatus.NewPasswordDoesNotMeetRequirements && resetPasswordResponse.Messages.Any())
                        errorMessage += $"\n{resetPasswordResponse.Messages[0]}";

                    // The (Action)null callback selects the overload without a follow-up action,
                    // so the user stays on this screen with the entered passwords kept for another
                    // attempt.
                    await _dialogService.ShowMessage(errorMessage,
                                                     StringResources.ResetPasswordView_FailedDialogTitle,
                                                     StringResources.Generic_Ok,
                                                     (Action)null);

                    break;
            }
        }
    }
}
