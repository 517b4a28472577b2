/*
 * Wires the Firebase push notification plugin's events to the app's notification event handler.
 * RegisterLifecycleEvents logs the current token and subscribes one private handler per plugin
 * event. Each handler logs an empty trace, converts plugin-specific types through the category and
 * error mappers where needed, and forwards the data to INotificationEventHandler. The registrar
 * holds no state beyond its injected services.
 */
using Plugin.FirebasePushNotification;
using Lorvavan.Mobile.Bcl.Logging;

namespace Lorvavan.Mobile.Ess.Notifications
{
    public class NotificationLifecycleRegistrar
    {
        #region Fields
        private readonly ILogger logger;
        private readonly INotificationEventHandler notificationEventHandler;
        private readonly INotificationService notificationService;
        private readonly IPushNotificationCategoryMapper notificationCategoryMapper;
        private readonly IPushNotificationErrorMapper notificationErrorMapper;
        #endregion
        #region CTors

        public NotificationLifecycleRegistrar(ILogger l, INotificationEventHandler neh,
            INotificationService ns,
            IPushNotificationCategoryMapper pncm,
            IPushNotificationErrorMapper pnem)
        {
            this.logger = l;
            this.notificationEventHandler = neh;
            this.notificationService = ns;
            this.notificationCategoryMapper = pncm;
            this.notificationErrorMapper = pnem;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Each event is unsubscribed before it is subscribed, so calling this repeatedly on one
        /// instance leaves a single subscription per handler instead of doubling deliveries.
        /// </summary>
        public void RegisterLifecycleEvents()
        {
            this.logger.LogEmptyTrace();

            // Reading the token through INotificationService also logs it at debug level there.
            this.logger.LogInfo($"Current token: {this.notificationService.GetCurrentToken()}");

            CrossFirebasePushNotification.Current.OnTokenRefresh -= OnTokenRefresh;
            CrossFirebasePushNotification.Current.OnTokenRefresh += OnTokenRefresh;

            CrossFirebasePushNotification.Current.OnNotificationReceived -= OnNotificationReceived;
            CrossFirebasePushNotification.Current.OnNotificationReceived += OnNotificationReceived;

            CrossFirebasePushNotification.Current.OnNotificationOpened -= OnNotificationOpened;
            CrossFirebasePushNotification.Current.OnNotificationOpened += OnNotificationOpened;

            CrossFirebasePushNotification.Current.OnNotificationDeleted -= OnNotificationDeleted;
            CrossFirebasePushNotification.Current.OnNotificationDeleted += OnNotificationDeleted;

            CrossFirebasePushNotification.Current.OnNotificationError -= OnNotificationError;
            CrossFirebasePushNotification.Current.OnNotificationError += OnNotificationError;
            
            
        }
        #endregion
        #region Event Handlers

        private void OnTokenRefresh(object sender, FirebasePushNotificationTokenEventArgs tokenEventArgs)
        {
            this.logger.LogEmptyTrace();
            // The handler's method is async void, so this returns before the token update
            // finishes.
            this.notificationEventHandler.OnTokenRefreshAsync(tokenEventArgs.Token);
        }

        private void OnNotificationReceived(object source, FirebasePushNotificationDataEventArgs e)
        {
            this.logger.LogEmptyTrace();
            // The data is forwarded as a foreground notification, which the handler answers with a
            // dialog.
            this.notificationEventHandler.OnForegroundNotificationReceived(e.Data);
        }

        private void OnNotificationOpened(object source, FirebasePushNotificationResponseEventArgs e)
        {
            this.logger.LogEmptyTrace();
            // The plugin's category type is translated to the app's PushNotificationCategory; an
            // unhandled value throws NotSupportedException out of this event handler.
            PushNotificationCategory categoryType = this.notificationCategoryMapper.Map(e.Type);

            this.notificationEventHandler.OnBackgroundNotificationOpened(e.Identifier, categoryType, e.Data);
        }

        

        private void OnNotificationDeleted(object source, FirebasePushNotificationDataEventArgs e)
        {
            this.logger.LogEmptyTrace();
            // A deletion only reaches the handler's trace log.
            this.notificationEventHandler.OnNotificationDeleted(e.Data);
        }

        private void OnNotificationError(object source, FirebasePushNotificationErrorEventArgs e)
        {
            this.logger.LogEmptyTrace();
            // Plugin error types are translated through the error mapper before being forwarded
            // with the message.
            PushNotificationError errorType = this.notificationErrorMapper.Map(e.Type);
            this.notificationEventHandler.OnNotificationError(errorType, e.Message);
        }


        #endregion
    }
}
