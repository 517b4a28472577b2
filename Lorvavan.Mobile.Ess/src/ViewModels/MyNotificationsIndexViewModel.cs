/*
 * Shows a paged list of portal notifications, with a toggle between all notifications and unread
 * ones, plus an unread count. Paging, refresh and loaded handling come from IndexViewModelBase;
 * this class supplies the page fetch, the load hook and item navigation. The ShowNewOnly flag
 * decides which API endpoint each page request uses, and toggling it triggers a refresh. Choosing
 * an item navigates to MyNotificationDetailsViewModel with that notification's Guid.
 */
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Localization;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class MyNotificationsIndexViewModel : IndexViewModelBase<PortalNotification>
    {
        #region Fields

        private readonly IPortalNotificationsApiService notificationApiService;
        private readonly IDialogService dialogService;
        private readonly INavigationService navigationService;
        private int unreadCount;
        /// <summary>
        /// Changes only through UpdateFilterExecuted. InitializeVariables does not reset it, so the
        /// filter survives reinitialisation.
        /// </summary>
        private bool showNewOnly;

        #endregion

        #region Properties

        public int UnreadCount
        {
            get => unreadCount;
            set => Set(ref unreadCount, value);
        }

        public bool ShowNewOnly
        {
            get => showNewOnly;
            set => Set(ref showNewOnly, value);
        }

        #endregion

        #region Commands

        public RelayCommand UpdateFilterCommand { get; private set; }

        #endregion

        #region Constructors

        public MyNotificationsIndexViewModel
        (
            IAppCenterAnalyticsLogger acal,
            IPortalNotificationsApiService nas,
            IDialogService ds,
            INavigationService ns,
            ILogger l
        )
        : base(acal, l)
        {
            notificationApiService = nas;
            dialogService = ds;
            navigationService = ns;

            InitializeVariables();

            UpdateFilterCommand = new RelayCommand(UpdateFilterExecuted);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sealed because the constructor calls it. Only the unread count is reset here.
        /// </summary>
        protected sealed override void InitializeVariables()
        {
            logger.LogEmptyTrace();
            UnreadCount = 0;
        }

        /// <summary>
        /// Declared async void, so LoadedExecuted returns before the count arrives and UnreadCount
        /// updates later.
        /// </summary>
        private async void GetUnreadNotificationsCount()
        {
            logger.LogEmptyTrace();

            CommonResponse<long> unreadCountResponse = await notificationApiService.GetUnreadNotificationCountAsync();
            if (!unreadCountResponse.IsSuccess())
                UnreadCount = 0;
            else
                UnreadCount = Convert.ToInt32(unreadCountResponse.Payload);
        }

        /// <summary>
        /// Called by the base class for each page. pageIndex and ITEMS_BATCH_SIZE go straight to
        /// the API, so page 2 with a batch of 20 asks the server for that page of 20 items.
        /// </summary>
        protected override async Task<List<PortalNotification>> PopulateCollectionAsync(int pageIndex)
        {
            logger.LogTrace($"{nameof(pageIndex)}: {pageIndex}");

            CommonResponse<List<PortalNotification>> notificationsResponse;
            if (ShowNewOnly)
                notificationsResponse = await notificationApiService.GetUnreadNotificationsAsync(pageIndex, ITEMS_BATCH_SIZE);
            else
                notificationsResponse = await notificationApiService.GetNotificationsAsync(pageIndex, ITEMS_BATCH_SIZE);

            if (!notificationsResponse.IsSuccess())
            {
                string errorMessage = notificationsResponse.GetErrorMessages();

                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
                // After the error dialog, an empty list is returned, so the caller receives no
                // items for this page instead of an exception.
                return new List<PortalNotification>();
            }

            return notificationsResponse.Payload;
        }

        #region Actions

        protected override void LoadedExecuted()
        {
            logger.LogEmptyTrace();
            GetUnreadNotificationsCount();
        }

        protected override void ViewItemExecuted(Guid notificationGuid)
        {
            logger.LogTrace(notificationGuid.ToString());

            // The view model's type name serves as the navigation key, and the Guid becomes the
            // parameter that the details LoadedCommand receives.
            navigationService.NavigateTo(nameof(MyNotificationDetailsViewModel), notificationGuid);
        }

        private void UpdateFilterExecuted()
        {
            // The flag is flipped before the refresh, so the reload below already uses the new
            // endpoint.
            ShowNewOnly = !ShowNewOnly;

            string trackingMessage = ShowNewOnly ? "Showing new notifications" : "Showing all notifications";
            logger.LogTrace(trackingMessage);
            appCenterAnalyticsLogger.LogEventAsync(trackingMessage);

            // The refresh is not awaited; the list reloads from the base class using whichever
            // filter is now active.
            RefreshCommand.ExecuteAsync();
        }

        #endregion

        #endregion
    }
}
