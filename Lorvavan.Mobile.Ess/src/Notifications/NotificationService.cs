/*
 * Reads the device's current push token from the Firebase plugin singleton and logs it at debug
 * level before returning it. The value is not cached, so each call reads the plugin again.
 */
using Plugin.FirebasePushNotification;
using Lorvavan.Mobile.Bcl.Logging;

namespace Lorvavan.Mobile.Ess.Notifications
{
    

    public class NotificationService : INotificationService
    {
        #region Fields
        private readonly ILogger logger;
        #endregion
        #region CTors

        public NotificationService(ILogger l)
        {
            this.logger = l;
        }
        #endregion

        #region Public Functions

        public string GetCurrentToken()
        {
            string result = CrossFirebasePushNotification.Current.Token;

            this.logger.LogDebug("Current Token: " + result);
            return result;
        }

        #endregion
    }
}
