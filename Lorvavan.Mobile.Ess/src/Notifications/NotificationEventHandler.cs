/*
 * Reacts to push notification events passed in by the lifecycle registrar. A refreshed token goes
 * to the token updater, and every received or opened notification is first mapped to a
 * LorvavanNotification. In the foreground, the user is asked on the UI thread whether to view the
 * notification; a logged-in user is then navigated straight there. Otherwise, and for each
 * notification opened from the background, the navigation request is stored under a fixed key.
 * Deletion and error events are only logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Bcl.Xamarin.Threading;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.Notifications
{
    public class NotificationEventHandler : INotificationEventHandler
    {
        #region Fields
        private readonly IAuthenticationApiService authenticationApiService;
        private readonly IDialogService dialogService;
        private readonly IForegroundThreadInvoker foregroundThreadInvoker;
        private readonly ILogger logger;
        private readonly INavigationRequestRepository navigationRequestRepository;
        private readonly INavigationService navigationService;
        private readonly INotificationTokenUpdater notificationTokenUpdater;
        private readonly ILorvavanNotificationMapper lorvavanNotificationMapper;
        #endregion
        #region CTors

        public NotificationEventHandler(IAuthenticationApiService aas,
            IDialogService ds, 
            IForegroundThreadInvoker fti,
            ILogger l,
            INavigationRequestRepository nrr,
            INavigationService ns,
            INotificationTokenUpdater ntu,
            ILorvavanNotificationMapper lnm)
        {
            this.authenticationApiService = aas;
            this.dialogService = ds;
            this.foregroundThreadInvoker = fti;
            this.logger = l;
            this.navigationRequestRepository = nrr;
            this.navigationService = ns;
            this.notificationTokenUpdater = ntu;
            this.lorvavanNotificationMapper = lnm;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// The method is async void, so the caller cannot await it and the Boolean result of the
        /// update is dropped.
        /// </summary>
        public async void OnTokenRefreshAsync(string newToken)
        {
            this.logger.LogTrace("New Token: " + newToken);

            await this.notificationTokenUpdater.UpdateNotificationTokenAsync(newToken);
        }

        public void OnForegroundNotificationReceived(IDictionary<string, object> data)
        {
            this.logger.LogTrace("Data: " + data.Stringify());

            // Mapping runs on the calling thread before the dialog is queued, so the closure
            // captures a finished notification.
            var lorvavanNotification = this.lorvavanNotificationMapper.Map(data);

            // The dialog, the login check and any navigation all run inside the action given to
            // the foreground invoker.
            foregroundThreadInvoker.Invoke(async () =>
            {
                bool isConfirmResponse = await this.dialogService.ShowMessage(lorvavanNotification.Body,
                                                                              lorvavanNotification.Title,
                                                                              StringResources.Generic_View,
                                                                              StringResources.Generic_Dismiss);



                // Choosing Dismiss, the second button, yields false and ends the flow with no
                // navigation and nothing stored.
                if (isConfirmResponse == false)
                {
                    return;
                }

                CommonResponse<bool> isLoggedInResponse = await this.authenticationApiService.IsLoggedInAsync();

                // Navigation happens only when the call succeeded and its payload says the user is
                // logged in; a failed call is treated the same as logged out.
                if (isLoggedInResponse.IsSuccess() && isLoggedInResponse.Payload)
                {
                    var navigationRequest = lorvavanNotification.NavigationRequest;
                    this.navigationService.NavigateTo(navigationRequest.PageKey, navigationRequest.Parameter);
                }
                else
                {
                    // When the user is not logged in or the status is unknown, the request is
                    // saved rather than followed, under the same key the background path uses.
                    this.navigationRequestRepository.SetNavigationRequest("PendingAuthenticatedNavigationRequest", lorvavanNotification.NavigationRequest);
                }
            });
        }

        public void OnBackgroundNotificationOpened(string id, PushNotificationCategory categoryType, IDictionary<string, object> data)
        {
            this.logger.LogTrace($"Identifier: {id}, Category: {categoryType}, Data: {data.Stringify()}");

            var lorvavanNotification = this.lorvavanNotificationMapper.Map(data);

            // Opening from the background never navigates here and never checks login; it only
            // saves the request.
            this.navigationRequestRepository.SetNavigationRequest("PendingAuthenticatedNavigationRequest", lorvavanNotification.NavigationRequest);
            
        }

        public void OnNotificationDeleted(IDictionary<string, object> data)
        {
            this.logger.LogTrace("Data: " + data.Stringify());
        }

        public void OnNotificationError(PushNotificationError errorType, string message)
        {
            this.logger.LogTrace($"Type: {errorType}, Message: {message}");
        }

        #endregion
    }
}
