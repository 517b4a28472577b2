using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Common.Mobile.Models.ApiParameters;
using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    /// <summary>
    /// The submit issue view model.
    /// </summary>
    public class SubmitIssueViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Fields

        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The mobile diagnostics api service.
        /// </summary>
        private readonly IMobileDiagnosticsApiService _mobileDiagnosticsApiService;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the dismiss callback.
        /// </summary>
        /// <value>The dismiss callback.</value>
        public Action DismissCallback { get; set; }

        /// <summary>
        /// The log file upload parameters.
        /// </summary>
        private LogFileUploadParameters logFileUploadParameters;

        /// <summary>
        /// Gets the log file upload parameters.
        /// </summary>
        /// <value>The log file upload parameters.</value>
        public LogFileUploadParameters LogFileUploadParameters 
        {  
            get => logFileUploadParameters; 
            // Set raises PropertyChanged only when the new value differs from the current one, so
            // bindings refresh just on a real change.
            set => Set(nameof(LogFileUploadParameters), ref logFileUploadParameters, value); 
        }

        #endregion

        #region Binding

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public RelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// Gets the loaded command.
        /// </summary>
        /// <value>The loaded command.</value>
        public RelayCommand<LogFileUploadParameters> LoadedCommand { get; private set; }

        /// <summary>
        /// Gets the submit command.
        /// </summary>
        /// <value>The submit command.</value>
        public AsyncCommand SubmitCommand { get; private set; }

        /// <summary>
        /// Gets the unloaded command.
        /// </summary>
        /// <value>The unloaded command.</value>
        public RelayCommand UnloadedCommand { get; private set; }

        #endregion

        #region Constructor        

        /// <summary>
        /// Initializes a new instance of the view model.
        /// </summary>
        public SubmitIssueViewModel(
                ILogger logger,
                IMobileDiagnosticsApiService mobileDiagnosticsApiService
            )
                : base()
        {
            _logger = logger;
            _mobileDiagnosticsApiService = mobileDiagnosticsApiService;

            // Runs before the commands exist, so the parameters start out null until the loaded
            // command supplies them.
            InitializeVariables();

            CancelCommand = new RelayCommand(CancelExecuted);
            LoadedCommand = new RelayCommand<LogFileUploadParameters>(LoadedExecuted);
            SubmitCommand = new AsyncCommand(SubmitExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
        }
        #endregion

        #region Private Methods  

        /// <summary>
        /// Initializes the variables.
        /// </summary>
        private void InitializeVariables()
        {
            _logger.LogEmptyTrace();

            // Variables
            LogFileUploadParameters = null;
        }

        /// <summary>
        /// Cancels the executed.
        /// </summary>
        private void CancelExecuted()
        {
            _logger.LogEmptyTrace();

            // DismissCallback must be assigned by the hosting view before cancel is used; an unset
            // callback throws on invoke.
            DismissCallback.Invoke();
        }

        /// <summary>
        /// Loadeds the executed.
        /// </summary>
        /// <param name="lfup">Lfup.</param>
        private void LoadedExecuted(LogFileUploadParameters lfup)
        {
            _logger.LogEmptyTrace();

            // The view passes the parameters in when it loads; submit sends whatever was stored
            // here, including null if nothing was passed.
            LogFileUploadParameters = lfup;
        }

        /// <summary>
        /// Submits the executed.
        /// </summary>
        /// <returns>The executed.</returns>
        private async Task SubmitExecuted()
        {
            _logger.LogEmptyTrace();

            // The result is only logged; the dialog closes the same way whether the upload reports
            // success or not.
            CommonResponse<bool> uploadResponse = 
                await _mobileDiagnosticsApiService.UploadLogAsync(LogFileUploadParameters);

            _logger.LogDebug($"{nameof(uploadResponse)}: {uploadResponse.Payload}");

            // Dismisses after the awaited upload completes; if the upload throws, this line is not
            // reached and the dialog stays open.
            DismissCallback.Invoke();
        }

        /// <summary>
        /// Unloadeds the executed.
        /// </summary>
        private void UnloadedExecuted()
        {
            // Clearing the parameters on unload means a later reopening of the dialog will not
            // reuse values from an earlier one.
            _logger.LogEmptyTrace();

            // Initialize variables
            InitializeVariables();
        }  

        #endregion      
    }
}
