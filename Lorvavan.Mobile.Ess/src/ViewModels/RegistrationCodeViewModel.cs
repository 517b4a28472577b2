/*
 * Drives the email-verification step of registration. When the view loads, it sends a verification
 * email to the address saved in the registration progress, and the user can ask for it to be sent
 * again. The Next command is enabled only while the injected validator accepts the typed code.
 * When Next runs, the API checks the code and a dialog reports the result. On success, the
 * returned registration GUID is written back into the saved progress before navigating to one of
 * two password views.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.ApiResponses;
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
    public class RegistrationCodeViewModel : RegistrationViewModelBase
    {
        /// <summary>
        /// Decides whether the typed code is well-formed enough to enable NextCommand; the real
        /// check happens server-side in NextExecuted.
        /// </summary>
        private readonly IEmailVerificationCodeValidator _emailVerificationCodeValidator;

        private string verificationCode;

        #region Properties

        public string VerificationCode
        {
            get => verificationCode;
            set
            {
                // Set returns true only when the stored value actually changed, so identical
                // re-assignments do not make the UI re-query NextCanExecute.
                var hasVerificationCodeChanged = Set(ref verificationCode, value);

                // Raising CanExecuteChanged makes bound controls call NextCanExecute again, so the
                // Next button tracks each keystroke; the ?. skips this when no raiser was
                // injected.
                if (hasVerificationCodeChanged)
                    _commandCanExecuteEventRaiser?.RaiseCanExecuteChanged<object>(NextCommand);
            }
        }

        #endregion

        #region Commands

        public AsyncCommand LoadedCommand { get; private set; }

        public AsyncCommand NextCommand { get; private set; }

        public AsyncCommand ResendCodeCommand { get; private set; }

        #endregion

        #region Constructors

        public RegistrationCodeViewModel(
            IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
			ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser,
            IDialogService dialogService,
            IEmailVerificationCodeValidator emailVerificationCodeValidator,
            IInitialUnauthenticatedViewRetriever initialUnauthenticatedViewRetriever,
            ILifecycleEventBlocker lifecycleEventBlocker,
            ILogger logger,
            INavigationService navigationService,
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
            _emailVerificationCodeValidator = emailVerificationCodeValidator;

            // Starts with an empty code, so NextCommand's initial state is whatever the validator
            // returns for an empty string.
            InitializeVariables();

            LoadedCommand = new AsyncCommand(
                LoadedExecuted);

            // Next can run only while NextCanExecute returns true; the VerificationCode setter is
            // what prompts that re-check.
            NextCommand = new AsyncCommand(
                execute: NextExecuted,
                canExecute: NextCanExecute);

            ResendCodeCommand = new AsyncCommand(ResendCodeExecuted);
        }

        #endregion

        #region Methods

        protected override void InitializeVariables()
            => VerificationCode = string.Empty;

        /// <summary>
        /// Sends the verification email for the saved email address and client GUID behind a
        /// loading overlay. Returns true on success. Otherwise it shows an error dialog, logs an
        /// analytics event and returns false. LoadedExecuted ignores the result; ResendCodeExecuted
        /// uses it to decide whether to confirm.
        /// </summary>
        private async Task<bool> SendEmailAsync()
        {
            // Assigned inside the background task and read only after ShowLoading returns, so this
            // method relies on ShowLoading having awaited that task.
            CommonResponse<string> sendEmailResponse = null;
            await _dialogService.ShowLoading(
                StringResources.Generic_Loading,
                Task.Run(async () =>
                {
                    // Email and client GUID come from progress saved by earlier registration
                    // steps, not from this view.
                    var registrationProgress = _registrationProgressPreferencesService.Get();
                    var emailAddress = registrationProgress.EmailAddress;
                    var selectedClientGuid = registrationProgress.SelectedClientGuid;
                    sendEmailResponse = await _userRegistrationApiService.SendVerificationEmailAsync(emailAddress, selectedClientGuid);
                }));

            if (sendEmailResponse.IsSuccess()) return true;

            // A non-empty Payload is used as the error text; for example, an empty or null payload
            // falls back to the joined error messages from GetErrorMessages.
            var errorMessage = string.IsNullOrEmpty(sendEmailResponse.Payload)
                ? sendEmailResponse.GetErrorMessages()
                : sendEmailResponse.Payload;
            await _dialogService.ShowMessage(
                errorMessage,
                StringResources.RegistrationCodeView_EmailNotSentDialogTitle,
                StringResources.Generic_Ok);

            // The returned task is not awaited, so returning false does not wait on analytics.
            _appCenterAnalyticsLogger.LogEventAsync("Email not sent", "Message", errorMessage);

            return false;
        }

        /// <summary>
        /// Maps the server's verification status to a localized dialog title and message. Any
        /// status without a case throws NotSupportedException, so a new status value needs a case
        /// added here.
        /// </summary>
        private (string Title, string Message) GetCodeVerificationResponseDialogContent(UserRegistrationCodeVerificationStatus status)
        {
            switch (status)
            {
                case UserRegistrationCodeVerificationStatus.ServerError:
                    return (StringResources.Generic_ServerError, StringResources.RegistrationCodeView_VerificationStatusDialogMessage_ServerError);
                case UserRegistrationCodeVerificationStatus.Success:
                    return (StringResources.Generic_Success, StringResources.RegistrationCodeView_VerificationStatusDialogMessage_Success);
                case UserRegistrationCodeVerificationStatus.ExpiredCode:
                    return (StringResources.RegistrationCodeView_VerificationStatusDialogTitle_ExpiredCode, StringResources.RegistrationCodeView_VerificationStatusDialogMessage_ExpiredCode);
                case UserRegistrationCodeVerificationStatus.InvalidCode:
                    return (StringResources.RegistrationCodeView_VerificationStatusDialogTitle_InvalidCode, StringResources.RegistrationCodeView_VerificationStatusDialogMessage_InvalidCode);
                default:
                    throw new NotSupportedException($"Unhandled status: {status}");
            }
        }

        #region Commands methods

        /// <summary>
        /// Skips everything when the blocker reports this view's loading event as blocked.
        /// Otherwise it logs, blocks lifecycle events and sends the first verification email, whose
        /// failure dialog is shown inside SendEmailAsync.
        /// </summary>
        private async Task LoadedExecuted()
        {
            var isLoadedEventBlocked = _lifecycleEventBlocker.CheckIsLoadingEventBlocked("RegistrationCodeViewModel");
            if (isLoadedEventBlocked) return;

            _logger.LogEmptyTrace();
            _appCenterAnalyticsLogger.LogEmptyEventAsync();
            BlockAllLifecycleEvents();

            await SendEmailAsync();
        }

        /// <summary>
        /// True only when the validator accepts the current code.
        /// </summary>
        private bool NextCanExecute()
        {
            return _emailVerificationCodeValidator.CheckIsValidCode(VerificationCode);
        }

        /// <summary>
        /// Verifies the typed code for the saved email under a loading overlay and shows the
        /// matching status dialog. On success, it stores the registration GUID in the progress and
        /// moves on.
        /// </summary>
        private async Task NextExecuted()
        {
            _logger.LogEmptyTrace();
            _appCenterAnalyticsLogger.LogEmptyEventAsync();

            var registrationProgress = _registrationProgressPreferencesService.Get();

            CommonResponse<UserRegistrationCodeVerificationResponse> codeVerificationResponse = null;
            await _dialogService.ShowLoading(
                StringResources.Generic_Loading,
                Task.Run(async () =>
                {
                    codeVerificationResponse = await _userRegistrationApiService.VerifyRegistrationCodeAsync(
                        registrationProgress.EmailAddress,
                        VerificationCode);
                }));

            // The dialog is shown for failure statuses too, such as expired or invalid codes. The
            // IsSuccess check below only decides whether to continue.
            var (title, message) = GetCodeVerificationResponseDialogContent(codeVerificationResponse.Payload.Status);
            await _dialogService.ShowMessage(
                message,
                title,
                StringResources.Generic_Ok);

            if (!codeVerificationResponse.IsSuccess()) return;

			// Value unwraps the nullable GUID; if it has no value this throws
			// InvalidOperationException. It is saved so later steps can read it from the progress.
			registrationProgress.SelfServiceRegistrationGuid = codeVerificationResponse.Payload.SelfServiceRegistrationGuid
				.Value;
			_registrationProgressPreferencesService.Set(registrationProgress);

			// For example, IsExistingPortalUser true goes to the confirm-password view, and false
			// goes to the create-password view.
			var nextView = registrationProgress.IsExistingPortalUser
				? "RegistrationConfirmPasswordViewModel"
				: "RegistrationCreatePasswordViewModel";
			GoToNextView(nextView);
        }

        /// <summary>
        /// Resends the email and confirms with a dialog only when sending succeeded; on failure,
        /// SendEmailAsync has already shown its own error dialog.
        /// </summary>
        private async Task ResendCodeExecuted()
        {
            _logger.LogEmptyTrace();
            _appCenterAnalyticsLogger.LogEmptyEventAsync();

            var isEmailSent = await SendEmailAsync();
            if (!isEmailSent) return;


            await _dialogService.ShowMessage(
                StringResources.RegistrationCodeView_ResendCodeDialogMessage,
                StringResources.RegistrationCodeView_ResendCodeDialogTitle,
                StringResources.Generic_Ok);
        }

        #endregion

        #endregion
    }
}
