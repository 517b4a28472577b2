/*
 * Drives the detail screen for one pay statement. The loaded command fetches the statement by Guid
 * behind a loading dialog and stores it in the bindable PayStatement property. The unloaded
 * command resets that property to an empty instance. The download command is enabled while
 * PayStatement is non-null. It makes sure the PayStubs folder exists, fetches the PDF only when
 * there is no local copy or the user confirms a redownload, purges stored statements and then
 * opens the PDF viewer. Before a load, the property holds an empty instance, so a download would
 * build its file name from that instance's default identifier.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.FileSystem;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class MyPayStatementDetailsViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IAppCenterErrorLogger appCenterErrorLogger;
        private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        private readonly IPayStatementsApiService payStatementsApiService;
        private readonly IFileSystemReader fileSystemReader;
        private readonly IFileSystemWriter fileSystemWriter;
        private readonly IPayStatementPurger payStatementPurger;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;

        private PayStatement _payStatement;
        public PayStatement PayStatement
        {
            get => _payStatement;
            // Set raises PropertyChanged only when the value actually changes, so bindings refresh
            // after a load or a reset.
            set => Set(() => PayStatement, ref _payStatement, value);
        }

        public AsyncCommand<Guid> LoadedCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public AsyncCommand DownloadCommand { get; private set; }

        public MyPayStatementDetailsViewModel(IAppCenterAnalyticsLogger acal, IAppCenterErrorLogger acel,
            ICommandCanExecuteEventRaiser cceer, IPayStatementsApiService psas, IFileSystemReader fsr, IFileSystemWriter fsw, IPayStatementPurger psp,
            INavigationService ns, IDialogService ds, ILogger l)
        {
            appCenterAnalyticsLogger = acal;
            appCenterErrorLogger = acel;
            commandCanExecuteEventRaiser = cceer;
            payStatementsApiService = psas;
            fileSystemReader = fsr;
            fileSystemWriter = fsw;
            payStatementPurger = psp;
            navigationService = ns;
            dialogService = ds;
            logger = l;

            // Gives PayStatement an empty instance, so the download command starts out enabled and
            // bindings never see null before the first load.
            InitializeVariables();

            LoadedCommand = new AsyncCommand<Guid>(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
            DownloadCommand = new AsyncCommand(DownloadExecuted, DownloadCanExecute);
        }

        private void InitializeVariables()
        {
            logger.LogEmptyTrace();
            PayStatement = new PayStatement();
        }

        private bool DownloadCanExecute()
        {
            // Only a null statement disables download. The empty instance from InitializeVariables
            // still counts as downloadable, and a load whose payload is null turns download off.
            bool canExecute = PayStatement != null;
            logger.LogDebug($"{nameof(DownloadCanExecute)}: {canExecute}");
            return canExecute;
        }

        private async Task LoadedExecuted(Guid payStatementGuid)
        {
            logger.LogTrace($"{nameof(payStatementGuid)}: {payStatementGuid}");
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            CommonResponse<PayStatement> payStatementResponse = null;
            // The API call runs on a pool thread while ShowLoading shows the loading text. The
            // response is captured through the closure and read only after the await.
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                payStatementResponse = await payStatementsApiService.GetDetailsAsync(payStatementGuid);
            }));

            // On a failed response the server's error text is shown and the previous PayStatement
            // is left unchanged.
            if (!payStatementResponse.IsSuccess())
            {
                string errorMessage = payStatementResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
                return;
            }

            PayStatement = payStatementResponse.Payload;
            // Assigning PayStatement does not re-query the command by itself, so CanExecuteChanged
            // is raised explicitly; a null payload here disables download.
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(DownloadCommand);

            // A successful response with a null payload is logged as an error tagged with the
            // requested Guid before the load-failed message is shown.
            if (PayStatement is null)
            {
                appCenterErrorLogger.LogError(new NullReferenceException(nameof(PayStatement)), nameof(payStatementGuid), payStatementGuid.ToString());
                await dialogService.ShowMessage(StringResources.MyPayStatementDetailsView_LoadPayStatementFailed, StringResources.Generic_Error, StringResources.Generic_Ok, null);
            }
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();
            // Resetting on unload makes the next visit start from an empty statement rather than
            // the previous one while its own load is in flight.
            InitializeVariables();
        }

        private async Task DownloadExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            bool payStubsFolderExists = fileSystemReader.CheckInternalFolderExists("PayStubs");
            if (!payStubsFolderExists)
                fileSystemWriter.CreateFolder("PayStubs");

            // Each statement maps to one file in PayStubs, named by its GlobalIdentification plus
            // the .pdf extension.
            string filename = $"{PayStatement.GlobalIdentification}.pdf";
            bool pdfAlreadyDownloaded = fileSystemReader.CheckInternalFileExists(filename, "PayStubs");
            bool isRedownloadingPdf = false;

            // When the file already exists, a true answer from the prompt triggers a new download;
            // otherwise the stored copy is reused.
            if (pdfAlreadyDownloaded)
            {
                isRedownloadingPdf = await dialogService.ShowMessage(StringResources.MyPayStatementDetailsView_DownloadPayStatementExistsPrompt,
                    StringResources.Generic_Choose, "Yes", "No", null);
            }

            if (isRedownloadingPdf || !pdfAlreadyDownloaded)
            {
                await DownloadPaystub(filename);
            }

            // The purge and the navigation below run on every path through this method, including
            // after a download that produced no data.
            payStatementPurger.PurgePayStatements();

            // Open PDF file
            appCenterAnalyticsLogger.LogEventAsync("Displaying PDF");

            // A missing CheckDate falls back to its type's default value.
            var pdfFileViewModelParameters = new PdfFileViewModelParameters
            {
                CheckDate = PayStatement.CheckDate.GetValueOrDefault(),
                Filename = filename
            };
            navigationService.NavigateTo(nameof(PdfFileViewModel), pdfFileViewModelParameters);
        }

        private async Task DownloadPaystub(string filename)
        {
            byte[] pdfData = null;
            // Exceptions from the download are caught inside the task and sent to both loggers, so
            // they never reach ShowLoading. The only sign of failure is pdfData staying null.
            await dialogService.ShowLoading(StringResources.Generic_DownloadingStatusText, Task.Run(async () =>
            {
                try
                {
                    pdfData = await payStatementsApiService.DownloadPdfAsync(PayStatement.GlobalIdentification);
                }
                catch (Exception ex)
                {
                    appCenterErrorLogger.LogError(ex);
                    logger.LogError(ex);
                }
            }));

            if (pdfData is null)
            {
                await dialogService.ShowMessage(StringResources.MyPayStatementDetailsView_DownloadErrorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
                return;
            }

            // Data is written only after a non-null download, into the PayStubs folder that
            // DownloadExecuted has already ensured exists.
            fileSystemWriter.WriteDataToFile(pdfData, filename, "PayStubs");
            logger.LogTrace("Downloaded and created PDF");
        }
    }
}
