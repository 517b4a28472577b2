/*
 * Backs the screen where a user requests a password recovery email. Each real change to
 * EmailAddress re-evaluates RequestCommand, which is enabled only while the email validator
 * accepts the address. RequestCommand calls the API behind a loading dialog and then takes one of
 * three paths. A transport exception shows a server-error dialog, EmailSent navigates to the
 * confirmation screen with the address, and any other result shows a failure dialog and clears the
 * field. CancelCommand goes back, and UnloadedCommand clears the address.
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
    public class ForgotPasswordRequestViewModel : ViewModelBase
    {
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        private readonly IForgotPasswordApiService forgotPasswordApiService;
        private readonly IEmailValidator emailValidator;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;

        private string emailAddress;
        public string EmailAddress {
            get => emailAddress;
            set {
                // Set returns false for an unchanged value, so RequestCommand's can-execute is
                // re-raised only when the text actually changes.
                var success = Set(ref emailAddress, value);
                if (success) commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(RequestCommand);
            }
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand UnloadedCommand { get; private set; }
        public AsyncCommand RequestCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }

        public ForgotPasswordRequestViewModel(IAppCenterAnalyticsLogger acal, ICommandCanExecuteEventRaiser cceer, IForgotPasswordApiService fpas,
            IEmailValidator ev, INavigationService ns, IDialogService ds, ILogger l)
        {
            appCenterAnalyticsLogger = acal;
            commandCanExecuteEventRaiser = cceer;
            forgotPasswordApiService = fpas;
            emailValidator = ev;
            navigationService = ns;
            dialogService = ds;
            logger = l;

            InitializeVariables();

            LoadedCommand = new RelayCommand(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
            RequestCommand = new AsyncCommand(RequestExecuted, RequestCanExecute);
            CancelCommand = new RelayCommand(CancelExecuted);
        }

        private void InitializeVariables()
        {
            logger.LogEmptyTrace();

            EmailAddress = string.Empty;
        }

        private string GetDialogMessage(ForgotPasswordRequestResponse forgotPasswordRequestResponse)
        {
            logger.LogTrace($"{nameof(forgotPasswordRequestResponse)}: {forgotPasswordRequestResponse}");

            switch (forgotPasswordRequestResponse) {
                case ForgotPasswordRequestResponse.EmailFailed:
                    return StringResources.ForgotPasswordRequestView_EmailFailedMessage;

                case ForgotPasswordRequestResponse.EmailNotFound:
                    return StringResources.ForgotPasswordRequestView_EmailNotFoundMessage;

                case ForgotPasswordRequestResponse.EmailSent:
                    // EmailSent returns an empty string, which RequestExecuted uses as its signal
                    // to navigate onward.
                    return string.Empty;

                default:
                    // Unlisted responses yield formatted text, so RequestExecuted treats them as
                    // failures rather than as success.
                    return string.Format(StringResources.Generic_UnhandledCaseFormatText, forgotPasswordRequestResponse);
            }
        }

        private bool RequestCanExecute()
        {
            // With the initial empty address this is expected to keep the button disabled until
            // something valid is typed.
            return emailValidator.HasValidEmail(EmailAddress);
        }

        private void LoadedExecuted()
        {
            logger.LogEmptyTrace();
            // Not awaited, so the screen's load does not wait on analytics.
            appCenterAnalyticsLogger.LogEmptyEventAsync();
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();
            InitializeVariables();
        }

        private async Task RequestExecuted()
        {
            logger.LogEmptyTrace();

            // Only the event is sent to App Center; the entered address is not included.
            appCenterAnalyticsLogger.LogEventAsync("Request submitted");

            // Stays null until the lambda passed to ShowLoading assigns it; the code below reads
            // it only after that await.
            CommonResponse<ForgotPasswordRequestResponse> forgotPasswordRequestResponse = null;

            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () => {
                forgotPasswordRequestResponse = await forgotPasswordApiService.SendForgotPasswordEmailAsync(EmailAddress);
            }));

            // When an exception is present, Payload is ignored and the entered address is kept so
            // the user can retry.
            if (forgotPasswordRequestResponse.Exception != null) {
                var errorMessage = forgotPasswordRequestResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
                return;
            }

            var dialogMessage = GetDialogMessage(forgotPasswordRequestResponse.Payload);

            if (string.IsNullOrEmpty(dialogMessage)) {
                // The address is passed as the navigation parameter;
                // ForgotPasswordRequestConfirmationViewModel's LoadedCommand takes a string to
                // display.
                navigationService.NavigateTo("ForgotPasswordRequestConfirmationViewModel", EmailAddress);
                return;
            }

            await dialogService.ShowMessage(dialogMessage, StringResources.ForgotPasswordRequestView_RequestFailedTitle, StringResources.Generic_Ok, null);
            // Clearing goes through the setter, which disables RequestCommand again until a valid
            // address is entered.
            EmailAddress = string.Empty;
        }

        private void CancelExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();
            // Unlike the new-password screen, Cancel here returns to the previous page instead of
            // a fixed view.
            navigationService.GoBack();
        }
    }
}
