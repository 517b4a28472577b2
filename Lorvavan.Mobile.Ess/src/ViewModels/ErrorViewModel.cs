/*
 * Backs the screen shown when startup fails. The view's LoadedCommand passes an
 * ApiConnectionState, which is logged to the trace logger and App Center and then mapped to a
 * localized text bound through ErrorMessage. RetryCommand hands control back to the root view
 * initializer, and UnloadedCommand clears the message so the next load starts blank.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    //ViewModel that is used when the app can't initialize itself on loading due to a lack of internet connection or the inability to
    //connect to the Lorvavan API
    public class ErrorViewModel : ViewModelBase
    {
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly ILogger logger;
        private readonly IRootViewInitializer rootViewInitializer;

        private string errorMessage;
        public string ErrorMessage {
            get => errorMessage;
            set => Set(ref errorMessage, value);
        }

        public RelayCommand<ApiConnectionState> LoadedCommand { get; private set; }
        public RelayCommand RetryCommand { get; private set; }
        public RelayCommand UnloadedCommand { get; private set; }

        public ErrorViewModel(IAppCenterAnalyticsLogger acal, ILogger l, IRootViewInitializer rvi)
        {
            appCenterAnalyticsLogger = acal;
            logger = l;
            rootViewInitializer = rvi;

            // Runs before the commands are created, so ErrorMessage starts as an empty string
            // rather than null.
            InitializeVariables();

            LoadedCommand = new RelayCommand<ApiConnectionState>(LoadedExecuted);
            RetryCommand = new RelayCommand(RetryExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
        }

        private void InitializeVariables()
        {
            logger.LogEmptyTrace();

            // An empty string keeps the bound label blank without needing a null check in the
            // view.
            ErrorMessage = string.Empty;
        }

        private string GetErrorMessage(ApiConnectionState connectionState)
        {
            // Only NoInternetConnection and ApiDown have a message; Unknown or any new enum value throws
            // instead of showing an empty screen.
            switch (connectionState) {
                case ApiConnectionState.NoInternetConnection:
                    return StringResources.ErrorView_NoInternetConnectionErrorMessage;

                case ApiConnectionState.ApiDown:
                    return StringResources.ErrorView_ApiDownErrorMessage;

                case ApiConnectionState.Unknown:
                default:
                    throw new NotSupportedException($"Unhandled case {connectionState}");
            }
        }

        private void LoadedExecuted(ApiConnectionState connectionState)
        {
            // Logging happens before GetErrorMessage, so an Unknown state is still recorded in
            // both logs before the exception is thrown.
            logger.LogTrace($"{connectionState}");
            // The returned task is not awaited, so setting the message does not wait on analytics.
            appCenterAnalyticsLogger.LogEventAsync(connectionState.ToString());

            var errorMessage = GetErrorMessage(connectionState);
            ErrorMessage = errorMessage;
        }

        private void RetryExecuted()
        {
            // No retry state is kept here; the initializer is asked to pick the root view as it
            // would on launch, which may show this view again if the connection is still down.
            rootViewInitializer.SetRootView(AppLifecycleEvent.Startup);
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();
            // Clears the message so a stale error is not shown briefly on the next load.
            InitializeVariables();
        }
    }
}
