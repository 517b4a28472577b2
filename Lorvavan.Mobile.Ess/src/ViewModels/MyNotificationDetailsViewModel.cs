/*
 * Loads a single portal notification, identified by the Guid passed to LoadedCommand, and exposes
 * it for a details view. On load, the notification is marked as read and then fetched behind a
 * loading dialog. A failed fetch shows an error and leaves the property null. Unloading clears the
 * notification so a later visit does not briefly show the previous one.
 */
using GalaSoft.MvvmLight;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Localization;
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using GalaSoft.MvvmLight.Command;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class MyNotificationDetailsViewModel : ViewModelBase
    {
        #region Fields

        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IPortalNotificationsApiService notificationApiService;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;
        /// <summary>
        /// Null until a fetch succeeds and again after unload, so the view must handle a null
        /// value.
        /// </summary>
        private PortalNotification portalNotification;

        #endregion

        #region Properties

        public PortalNotification PortalNotification
        {
            get => portalNotification;
            set => Set(ref portalNotification, value);
        }

        #endregion

        #region Commands

        public AsyncCommand<Guid> LoadedCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        #endregion

        #region Constructors

        public MyNotificationDetailsViewModel
        (
            IAppCenterAnalyticsLogger acal,
            IPortalNotificationsApiService nas,
            IDialogService ds,
            ILogger l
        )
        {
            appCenterAnalyticsLogger = acal;
            notificationApiService = nas;
            dialogService = ds;
            logger = l;

            // Runs before the commands exist so PortalNotification starts as null.
            InitializeVariables();

            LoadedCommand = new AsyncCommand<Guid>(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
        }

        #endregion

        #region Methods

        private void InitializeVariables()
        {
            logger.LogEmptyTrace();
            PortalNotification = null;
        }

        #region Actions

        private async Task LoadedExecuted(Guid notificationGuid)
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            // Not awaited, so marking as read runs alongside the fetch below. Its result is not
            // checked, and a failure here does not stop the details from loading.
            notificationApiService.MarkAsReadAsync(notificationGuid);

            CommonResponse<PortalNotification> notificationResponse = null;
            // The response is assigned inside the task that the loading dialog awaits, and it is
            // read only after that await returns.
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                notificationResponse = await notificationApiService.GetNotificationAsync(notificationGuid);
            }));

            if (!notificationResponse.IsSuccess())
            {
                string errorMessage = notificationResponse.GetErrorMessages();

                // Unlike the other view models, which title failures as server errors, this uses
                // the generic error title.
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_Error, StringResources.Generic_Ok, null);
                return;
            }

            PortalNotification = notificationResponse.Payload;
        }

        /// <summary>
        /// Resetting to null here means a load for another Guid starts blank rather than showing
        /// stale content.
        /// </summary>
        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();
            InitializeVariables();
        }

        #endregion

        #endregion
    }
}
