/*
 * Backs the screen where a user sets a new password after following a recovery link. LoadedCommand
 * must run first, because it stores the recovery Guid that ChangePasswordCommand later sends. Each
 * real change to either password field re-evaluates ChangePasswordCommand, which is enabled only
 * while the password validator accepts the pair. On execution the Guid and Password1 go to the API
 * behind a loading dialog. The command then shows a server-error or result-specific dialog, or
 * navigates to the success view when the result is Success.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class ForgotPasswordNewPasswordViewModel : ViewModelBase
    {
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        private readonly IForgotPasswordApiService forgotPasswordApiService;
        private readonly IDialogService dialogService;
        private readonly INavigationService navigationService;
        private readonly ILogger logger;
        private readonly IPasswordValidator passwordValidator;

        /// <summary>
        /// Stays Guid.Empty until LoadedExecuted sets it, and UnloadedExecuted does not reset it.
        /// </summary>
        private Guid userPasswordRecoveryGuid;

        private string password1;
        public string Password1 {
            get => password1;
            set {
                // Set returns false when the new value equals the old one, so can-execute is
                // re-raised only on an actual change.
                var successful = Set(ref password1, value);
                if (successful) commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(ChangePasswordCommand);
            }
        }

        private string password2;
        public string Password2 {
            get => password2;
            set {
                var successful = Set(ref password2, value);
                if (successful) commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(ChangePasswordCommand);
            }
        }

        
        public RelayCommand<Guid> LoadedCommand { get; private set; }
        public RelayCommand UnloadedCommand { get; private set; }
        public AsyncCommand ChangePasswordCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }

        public ForgotPasswordNewPasswordViewModel(IAppCenterAnalyticsLogger acal, ICommandCanExecuteEventRaiser cceer, IForgotPasswordApiService fpas, IDialogService ds,
            INavigationService ns, ILogger l, IPasswordValidator pv)
        {
            appCenterAnalyticsLogger = acal;
            commandCanExecuteEventRaiser = cceer;
            forgotPasswordApiService = fpas;
            dialogService = ds;
            navigationService = ns;
            logger = l;
            passwordValidator = pv;

            InitializeVariables();

            LoadedCommand = new RelayCommand<Guid>(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
            ChangePasswordCommand = new AsyncCommand(ChangePasswordExecuted, ChangePasswordCanExecute);
            CancelCommand = new RelayCommand(CancelExecuted);
        }

        private void InitializeVariables()
        {
            logger.LogEmptyTrace();

            Password1 = string.Empty;
            Password2 = string.Empty;
        }

        private string GetPasswordUpdateDialogMessage(UpdateForgottenPasswordResult result)
        {
            logger.LogTrace($"{nameof(UpdateForgottenPasswordResult)}: {result}");

            // Success maps to an empty string, which ChangePasswordExecuted reads as "no dialog,
            // continue".
            switch (result) {
                case UpdateForgottenPasswordResult.UserPasswordRecoveryNotFound:
                    return StringResources.ForgotPasswordNewPasswordView_UpdatePasswordResultUserPasswordRecoveryNotFound;

                case UpdateForgottenPasswordResult.UserPasswordRecoveryLinkExpired:
                    return StringResources.ForgotPasswordNewPasswordView_UpdatePasswordResultUserPasswordRecoveryLinkExpired;

                case UpdateForgottenPasswordResult.UserNotFound:
                    return StringResources.ForgotPasswordNewPasswordView_UpdatePasswordResultUserNotFound;

                case UpdateForgottenPasswordResult.Success:
                    return string.Empty;

                default:
                    // Unlisted results yield a formatted message instead of throwing, so the
                    // caller treats them as failures and shows them.
                    return string.Format(StringResources.Generic_UnhandledCaseFormatText, result);
            }
        }

        private bool ChangePasswordCanExecute()
        {
            // Both entries go to the validator; whatever rules it applies decide whether the
            // change button is enabled.
            var isPasswordValid = passwordValidator.CheckIsPasswordValid(Password1, Password2);
            // Only a passing check is traced, so failing checks on every keystroke do not fill the
            // log.
            if (isPasswordValid) logger.LogTrace($"{nameof(isPasswordValid)} = {isPasswordValid}");
            return isPasswordValid;
        }

        private void LoadedExecuted(Guid uprg)
        {
            userPasswordRecoveryGuid = uprg;

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            logger.LogTrace($"{nameof(userPasswordRecoveryGuid)}: {userPasswordRecoveryGuid}");
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();
            InitializeVariables();
        }

        private async Task ChangePasswordExecuted()
        {
            logger.LogEmptyTrace();

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            CommonResponse<UpdateForgottenPasswordResult> updateForgottenPasswordResultResponse = null;

            // The response is assigned inside the lambda and read after the await, so the code
            // below assumes ShowLoading completes no earlier than the task it is given.
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () => {
                updateForgottenPasswordResultResponse = await forgotPasswordApiService.UpdatePasswordAsync(userPasswordRecoveryGuid, Password1);
            }));

            // A transport exception takes precedence, and Payload is not examined in that case.
            if (updateForgottenPasswordResultResponse.Exception != null) {
                var errorMessage = updateForgottenPasswordResultResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
                return;
            }

            var dialogMessage = GetPasswordUpdateDialogMessage(updateForgottenPasswordResultResponse.Payload);

            // A non-empty message means the API rejected the update; the user stays on this screen
            // with both entries intact.
            if (!string.IsNullOrEmpty(dialogMessage)) {
                await dialogService.ShowMessage(dialogMessage, StringResources.Generic_Error, StringResources.Generic_Ok, null);
                return;
            }

            // Reached only when the result is Success.
            navigationService.NavigateTo("ForgotPasswordSuccessViewModel");
        }

        private void CancelExecuted()
        {
            logger.LogEmptyTrace();

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            // Cancel jumps to the initial view instead of going back, so earlier screens of the
            // recovery flow are not revisited.
            navigationService.NavigateTo("InitialViewModel");
        }
    }
}
