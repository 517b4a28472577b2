/*
 * Drives the security-question step of password recovery. On load it gets a recovery Guid, fetches
 * that recovery's security question from the forgot-password API behind a loading dialog, and
 * shows it. When the user submits a non-empty answer, it sends the Guid and the answer for
 * validation. On success it navigates to the new-password view model with the same Guid. A
 * transport exception or a non-success status from either call stops the flow with a message
 * dialog. The Guid stored by LoadedCommand is state that VerifyCommand depends on, so Loaded has
 * to run before Verify. Unloaded clears the Guid, question and answer, and Cancel returns to the
 * initial view model.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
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
    public class ForgotPasswordSecurityQuestionViewModel : ViewModelBase
    {
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        private readonly IForgotPasswordApiService forgotPasswordApiService;
        private readonly IDialogService dialogService;
        private readonly INavigationService navigationService;
        private readonly ILogger logger;

        /// <summary>
        /// Only LoadedExecuted sets this, and InitializeVariables resets it to Guid.Empty.
        /// VerifyExecuted and the navigation to the new-password step both send whatever value it
        /// holds at that moment.
        /// </summary>
        private Guid userPasswordRecoveryGuid;
        private string securityQuestion;
        private string answer;

        public string SecurityQuestion
        {
            get => securityQuestion;
            set => Set(nameof(SecurityQuestion), ref securityQuestion, value);
        }

        public string Answer
        {
            get => answer;
            set
            {
                // MvvmLight's Set returns true only when the stored value actually changed.
                // CanExecute is therefore re-raised only on real edits, which keeps
                // VerifyCommand's enabled state matched to VerifyCanExecute.
                var setResult = Set(nameof(Answer), ref answer, value);
                if (setResult)
                    commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(VerifyCommand);
            }
        }

        public AsyncCommand<Guid> LoadedCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public AsyncCommand VerifyCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        public ForgotPasswordSecurityQuestionViewModel(IAppCenterAnalyticsLogger acal,
                                                       ICommandCanExecuteEventRaiser cceer,
                                                       IForgotPasswordApiService fpas,
                                                       IDialogService ds,
                                                       INavigationService ns,
                                                       ILogger l)
        {
            this.appCenterAnalyticsLogger = acal;
            this.commandCanExecuteEventRaiser = cceer;
            this.forgotPasswordApiService = fpas;
            this.dialogService = ds;
            this.navigationService = ns;
            this.logger = l;

            // Runs after every dependency is stored, because it logs and the Answer setter touches
            // the can-execute raiser. VerifyCommand is not created until a few lines later, so it
            // is still null when Answer is first set here.
            this.InitializeVariables();

            this.LoadedCommand = new AsyncCommand<Guid>(this.LoadedExecuted);
            this.UnloadedCommand = new RelayCommand(this.UnloadedExecuted);
            // VerifyCanExecute supplies the enabled state, so the verify action is available only
            // while Answer is non-empty.
            this.VerifyCommand = new AsyncCommand(this.VerifyExecuted, this.VerifyCanExecute);
            this.CancelCommand = new RelayCommand(this.CancelExecuted);
        }

        /// <summary>
        /// Called both at construction and on unload. A reused instance therefore starts each visit
        /// with an empty question, an empty answer and Guid.Empty.
        /// </summary>
        private void InitializeVariables()
        {
            this.logger.LogEmptyTrace();

            this.SecurityQuestion = string.Empty;
            this.Answer = string.Empty;
            this.userPasswordRecoveryGuid = Guid.Empty;
        }

        /// <summary>
        /// An empty string means Success, and LoadedExecuted uses that as its signal to continue.
        /// Any other status yields dialog text. A status value not listed here falls to the
        /// default, which formats it into the generic unhandled-case text, so the message is
        /// non-empty and the load still stops.
        /// </summary>
        private string GetDialogMessageFromRetrievalStatus(SecurityQuestionRetrievalStatus retrievalStatus)
        {
            switch (retrievalStatus)
            {
                case SecurityQuestionRetrievalStatus.InvalidRequest:
                    return StringResources.ForgotPasswordSecurityQuestionView_RetrievalStatusInvalidRequest;
                case SecurityQuestionRetrievalStatus.LinkExpired:
                    return StringResources.ForgotPasswordSecurityQuestionView_RetrievalStatusLinkExpired;
                case SecurityQuestionRetrievalStatus.UserDoesNotExist:
                    return StringResources.ForgotPasswordSecurityQuestionView_RetrievalStatusUserDoesNotExist;
                case SecurityQuestionRetrievalStatus.Success:
                    return string.Empty;
                default:
                    return string.Format(StringResources.Generic_UnhandledCaseFormatText, retrievalStatus);
            }
        }

        /// <summary>
        /// Follows the same convention for validation results: empty only for Success, localized
        /// text for the five known failures, and the generic unhandled-case text for anything else.
        /// VerifyExecuted therefore navigates only on an explicit Success.
        /// </summary>
        private string GetDialogMessageFromQuestionValidationResult(SecurityQuestionValidationResult validationResult)
        {
            switch (validationResult)
            {
                case SecurityQuestionValidationResult.IncorrectAnswer:
                    return StringResources.ForgotPasswordSecurityQuestionView_QuestionValidationResultIncorrectAnswer;
                case SecurityQuestionValidationResult.LinkExpired:
                    return StringResources.ForgotPasswordSecurityQuestionView_QuestionValidationResultLinkExpired;
                case SecurityQuestionValidationResult.LinkNoLongerExists:
                    return StringResources.ForgotPasswordSecurityQuestionView_QuestionValidationResultLinkNoLongerExists;
                case SecurityQuestionValidationResult.Success:
                    return string.Empty;
                case SecurityQuestionValidationResult.UserAccountDisabled:
                    return StringResources.ForgotPasswordSecurityQuestionView_QuestionValidationResultUserAccountDisabled;
                case SecurityQuestionValidationResult.UserNotFound:
                    return StringResources.ForgotPasswordSecurityQuestionView_QuestionValidationResultUserNotFound;
                default:
                    return string.Format(StringResources.Generic_UnhandledCaseFormatText, validationResult);
            }
        }

        private bool VerifyCanExecute()
        {
            // Only emptiness is checked, so a whitespace answer such as " " still enables the
            // command.
            return !string.IsNullOrEmpty(this.Answer);
        }

        private async Task LoadedExecuted(Guid uprg)
        {
            this.userPasswordRecoveryGuid = uprg;

            this.logger.LogTrace($"{nameof(this.userPasswordRecoveryGuid)}: {this.userPasswordRecoveryGuid}");
            this.appCenterAnalyticsLogger.LogEventAsync("Displaying security question", nameof(this.userPasswordRecoveryGuid), this.userPasswordRecoveryGuid.ToString());

            CommonResponse<SecurityQuestionRetrievalResponse> securityQuestionRetrievalResponse = null;

            // The API call is wrapped in Task.Run and passed to ShowLoading with the loading text.
            // The captured response is read immediately after ShowLoading is awaited, so this code
            // depends on ShowLoading completing only after that task has finished.
            await this.dialogService.ShowLoading(
                StringResources.Generic_Loading,
                Task.Run(async () =>
                {
                    securityQuestionRetrievalResponse = await this.forgotPasswordApiService.GetSecurityQuestionAsync(this.userPasswordRecoveryGuid);
                }));

            // The exception is checked before Payload is touched. On a transport failure the
            // dialog shows the messages from GetErrorMessages, and SecurityQuestion stays empty.
            if (securityQuestionRetrievalResponse.Exception != null)
            {
                var errorMessage = securityQuestionRetrievalResponse.GetErrorMessages();
                await this.dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok);

                return;
            }

            // A status the server reports as a failure, such as an expired link, also ends the
            // load with a server-error dialog and leaves the question unset.
            var dialogMessage = this.GetDialogMessageFromRetrievalStatus(securityQuestionRetrievalResponse.Payload.Status);
            if (!string.IsNullOrEmpty(dialogMessage))
            {
                await this.dialogService.ShowMessage(dialogMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok);

                return;
            }

            // Reached only when there was no exception and the status was Success.
            this.SecurityQuestion = securityQuestionRetrievalResponse.Payload.SecurityQuestion;
        }

        private void UnloadedExecuted()
        {
            this.logger.LogEmptyTrace();

            // Clears the Guid, question and answer, so the next LoadedCommand must supply a Guid
            // again.
            this.InitializeVariables();
        }

        private async Task VerifyExecuted()
        {
            this.logger.LogEmptyTrace();
            this.appCenterAnalyticsLogger.LogEmptyEventAsync();

            CommonResponse<SecurityQuestionValidationResult> securityQuestionValidationResultResponse = null;

            await this.dialogService.ShowLoading(
                StringResources.Generic_Loading,
                Task.Run(async () =>
                {
                    // Answer is read when the background task runs, and it goes to the server with
                    // the Guid stored during load.
                    securityQuestionValidationResultResponse = await this.forgotPasswordApiService.ValidateAnswerAsync(this.userPasswordRecoveryGuid, this.Answer);
                }));

            if (securityQuestionValidationResultResponse.Exception != null)
            {
                var errorMessage = securityQuestionValidationResultResponse.GetErrorMessages();
                await this.dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok);

                return;
            }

            var securityQuestionValidationResult = securityQuestionValidationResultResponse.Payload;

            var dialogMessage = this.GetDialogMessageFromQuestionValidationResult(securityQuestionValidationResult);
            if (!string.IsNullOrEmpty(dialogMessage))
            {
                // Validation failures use the generic error title, whereas exceptions above use
                // the server-error title.
                await this.dialogService.ShowMessage(dialogMessage, StringResources.Generic_Error, StringResources.Generic_Ok);

                return;
            }

            // The recovery Guid is passed on as the navigation parameter so the new-password step
            // works on the same recovery.
            this.navigationService.NavigateTo(nameof(ForgotPasswordNewPasswordViewModel), this.userPasswordRecoveryGuid);
        }

        private void CancelExecuted()
        {
            this.logger.LogEmptyTrace();
            this.appCenterAnalyticsLogger.LogEmptyEventAsync();

            // This method does not itself clear the question, answer or Guid; only
            // UnloadedExecuted does that.
            this.navigationService.NavigateTo(nameof(InitialViewModel));
        }
    }
}
