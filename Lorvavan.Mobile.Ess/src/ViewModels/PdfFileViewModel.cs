/*
 * Shows a pay stub PDF stored inside the app and saves a copy of it elsewhere. The Loaded command
 * takes a check date and filename from its parameters, resolves the file's path under the internal
 * "PayStubs" folder, and stores both in bindable properties that the save command later reads; the
 * Unloaded command resets them. Saving first checks write-storage permission. While it explains
 * and requests that permission, it blocks this view model's loading and unloading events, so
 * Loaded or Unloaded commands fired meanwhile return early instead of replacing or clearing
 * CheckDate and FilePath. It then copies the file under a name built from CheckDate and reports
 * success or failure in a dialog.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.FileSystem;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Permissions;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Ess.FileSystem;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class PdfFileViewModel : ViewModelBase
    {
        // Field(s):
        private readonly IAppCenterAnalyticsLogger _appCenterAnalyticsLogger;
        private readonly IDialogService _dialogService;
        private readonly IFileSystemPathBuilder _fileSystemPathBuilder;
        private readonly ILifecycleEventBlocker _lifecycleEventBlocker;
        private readonly ILogger _logger;
        private readonly IPayStubSaver _payStubSaver;
        private readonly IPermissionsService _permissionsService;
        private readonly IPlatformRetriever _platformRetriever;
        /// <summary>
        /// Backing fields for CheckDate and FilePath; writes go through Set so bound views are
        /// notified of each change.
        /// </summary>
        private DateTime checkDate;
        private string filePath;

        // Commands:
        public RelayCommand<PdfFileViewModelParameters> LoadedCommand { get; private set; }
        public AsyncCommand SavePdfCommand { get; private set; }
        public RelayCommand UnloadedCommand { get; private set; }

        // Constructor(s):
        public PdfFileViewModel(IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
            IDialogService dialogService,
            IFileSystemPathBuilder fileSystemPathBuilder,
            ILifecycleEventBlocker lifecycleEventBlocker,
            ILogger logger,
            IPayStubSaver payStubSaver,
            IPermissionsService permissionsService,
            IPlatformRetriever platformRetriever)
        {
            _appCenterAnalyticsLogger = appCenterAnalyticsLogger;
            _dialogService = dialogService;
            _fileSystemPathBuilder = fileSystemPathBuilder;
            _lifecycleEventBlocker = lifecycleEventBlocker;
            _logger = logger;
            _payStubSaver = payStubSaver;
            _permissionsService = permissionsService;
            _platformRetriever = platformRetriever;

            // Runs before the commands exist, so the properties start at their reset values rather
            // than the field defaults.
            InitializeVariables();

            LoadedCommand = new RelayCommand<PdfFileViewModelParameters>(LoadedExecuted);
            SavePdfCommand = new AsyncCommand(SavePdfExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
        }

        // Properties:
        public DateTime CheckDate
        {
            get { return checkDate; }
            set { Set(ref checkDate, value); }
        }

        public string FilePath
        {
            get { return filePath; }
            set { Set(ref filePath, value); }
        }

        // Methods:
        private void InitializeVariables()
        {
            _logger.LogEmptyTrace();

            // The same values are restored on every honoured Unloaded command, so a save after an
            // unload would name the file from DateTime.MinValue and copy from an empty path.
            CheckDate = DateTime.MinValue;
            FilePath = string.Empty;
        }

        private void LoadedExecuted(PdfFileViewModelParameters pdfFileViewModelParameters)
        {
            // The block is set by SavePdfExecuted around the permission dialog; while set, the
            // loaded parameters are ignored and the current state is kept.
            var shouldCancel = _lifecycleEventBlocker.CheckIsLoadingEventBlocked(nameof(PdfFileViewModel));
            if (shouldCancel)
            {
                return;
            }

            // The parameters object must be non-null; it is dereferenced here before any other
            // use.
            _logger.LogTrace($"{nameof(CheckDate)}: {pdfFileViewModelParameters.CheckDate}, " +
                             $"{nameof(pdfFileViewModelParameters.Filename)}: {pdfFileViewModelParameters.Filename}");

            // Not awaited, so the analytics call runs without delaying the property updates below.
            _appCenterAnalyticsLogger.LogEmptyEventAsync();

            CheckDate = pdfFileViewModelParameters.CheckDate;

            // This local shadows the filePath field; the path points into the "PayStubs" subfolder
            // of internal storage, not the folder the copy is saved to.
            var filePath = _fileSystemPathBuilder.GetPathToInternalFile(pdfFileViewModelParameters.Filename, "PayStubs");
            FilePath = filePath;
        }

        private async Task SavePdfExecuted()
        {
            _logger.LogEmptyTrace();
            _appCenterAnalyticsLogger.LogEmptyEventAsync();

            var storagePermissionType = PermissionType.StorageWrite;
            // The permission is only requested when this check reports it missing; if it is
            // already granted, no dialog appears and no events are blocked.
            var isStoragePermissionGranted = await _permissionsService.CheckIsPermissionGrantedAsync(storagePermissionType);
            if (!isStoragePermissionGranted)
            {
                // Both blocks go on before the explanation dialog, so the whole dialog and system
                // prompt sequence runs with Loaded and Unloaded ignored.
                _lifecycleEventBlocker.BlockLoadingEvent(nameof(PdfFileViewModel));
                _lifecycleEventBlocker.BlockUnloadingEvent(nameof(PdfFileViewModel));
                await _dialogService.ShowMessage(StringResources.PdfFileView_WriteStoragePermissionRequestDialogMessage,
                    StringResources.PdfFileView_WriteStoragePermissionRequestDialogTitle, StringResources.Generic_Ok);
                // The result of the request is not examined; execution continues to the save in
                // either case, and SavePayStub's return value decides which dialog follows.
                await _permissionsService.RequestPermissionAsync(storagePermissionType);
                // Unblocked only after the request completes, so later Loaded and Unloaded
                // commands are honoured again.
                _lifecycleEventBlocker.UnblockLoadingEvent(nameof(PdfFileViewModel));
                _lifecycleEventBlocker.UnblockUnloadingEvent(nameof(PdfFileViewModel));
            }

            // The target name depends only on CheckDate, so two pay stubs with the same check date
            // map to the same name.
            var newFilename = _payStubSaver.GetPayStubFilename(CheckDate);
            // Copies from the internal FilePath to the new name and reports the outcome as a
            // boolean.
            var isCopySuccessful = _payStubSaver.SavePayStub(FilePath, newFilename);
            if (isCopySuccessful)
            {
                var platform = _platformRetriever.GetPlatform();
                string message;

                switch (platform)
                {
                    // Only Android gets its own message text; every other platform value falls to
                    // the default branch and gets the iOS text.
                    case Platform.Android:
                        message = string.Format(StringResources.PdfFileView_AndroidSavePdfSuccessDialogMessageFormat, newFilename);
                        break;

                    default:
                        message = string.Format(StringResources.PdfFileView_iOSSavePdfSuccessDialogMessageFormat, newFilename);
                        break;
                }

                await _dialogService.ShowMessage(message, StringResources.PdfFileView_SavePdfSuccessDialogTitle, StringResources.Generic_Ok);
            }
            else
            {
                await _dialogService.ShowMessage(
                    StringResources.PdfFileView_SavePdfFailedDialogMessage, 
                    StringResources.PdfFileView_SavePdfFailedDialogTitle,
                    StringResources.Generic_Ok);
            }
        }

        private void UnloadedExecuted()
        {
            // Skipped while SavePdfExecuted holds the block, which keeps CheckDate and FilePath
            // intact for the save in progress.
            var shouldCancel = _lifecycleEventBlocker.CheckIsUnloadingEventBlocked(nameof(PdfFileViewModel));
            if (shouldCancel)
            {
                return;
            }

            _logger.LogEmptyTrace();
            InitializeVariables();
        }
    }
}
