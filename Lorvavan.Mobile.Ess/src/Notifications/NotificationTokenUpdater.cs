/*
 * Sends the device's push token to the server, together with the stored device and user GUIDs. The
 * parameterless overload reads the current token and delegates. The other overload returns false
 * on an empty token or an empty device or user GUID. Otherwise it saves the token in device
 * preferences, calls the mobile device API, and returns the API's payload, or false if the call
 * failed.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;

namespace Lorvavan.Mobile.Ess.Notifications
{
    

    public class NotificationTokenUpdater : INotificationTokenUpdater
    {
        #region Fields
        private readonly IDevicePreferencesReaderService devicePreferencesReaderService;
        private readonly IDevicePreferencesWriterService devicePreferencesWriterService;
        private readonly ILogger logger;
        private readonly IMobileDeviceApiService mobileDeviceApiService;
        private readonly INotificationService notificationService;
        private readonly IUserPreferencesReaderService userPreferencesReaderService;
        #endregion
        #region CTors

        public NotificationTokenUpdater(IDevicePreferencesReaderService dprs,
            IDevicePreferencesWriterService dpws,
            ILogger l, 
            IMobileDeviceApiService mdas,
            INotificationService ns,
            IUserPreferencesReaderService uprs)
        {
            this.devicePreferencesReaderService = dprs;
            this.devicePreferencesWriterService = dpws;
            this.logger = l;
            this.mobileDeviceApiService = mdas;
            this.notificationService = ns;
            this.userPreferencesReaderService = uprs;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// This overload is not async itself: it hands back the Task of the string overload
        /// directly.
        /// </summary>
        public Task<bool> UpdateNotificationTokenAsync()
        {
            this.logger.LogEmptyTrace();
            var newToken = this.notificationService.GetCurrentToken();

            return UpdateNotificationTokenAsync(newToken);
        }

        public async Task<bool> UpdateNotificationTokenAsync(string newToken)
        {
            this.logger.LogTrace("newToken: " + newToken);

            // The guards run before anything is written, so a missing token, device GUID or user
            // GUID leaves preferences untouched and makes no server call.
            if (String.IsNullOrEmpty(newToken))
            {
                return false;
            }

            var deviceGuid = this.devicePreferencesReaderService.GetDeviceGuid();
            if (deviceGuid == Guid.Empty)
            {
                return false;
            }

            var userGuid = this.userPreferencesReaderService.GetUserGuid();
            if (userGuid == Guid.Empty)
            {
                return false;
            }


            // The token is saved before the server call, so the preference holds the new token
            // even when the update request then fails.
            this.devicePreferencesWriterService.SetNotificationToken(newToken);



            CommonResponse<bool> response =
                await this.mobileDeviceApiService.UpdateNotificationTokenAsync(deviceGuid, userGuid, newToken);
            if (response.IsSuccess() == false)
            {
                return false;
            }

            // A successful call can still return false if the server's payload says so.
            return response.Payload;
        }
        #endregion
    }
}
