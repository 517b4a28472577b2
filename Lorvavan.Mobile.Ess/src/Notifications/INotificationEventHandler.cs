/*
 * Callbacks for push notification events: token refresh, foreground arrival, opening from the
 * background, deletion and errors.
 */
using Plugin.FirebasePushNotification;
using System.Collections.Generic;

namespace Lorvavan.Mobile.Ess.Notifications
{
    public interface INotificationEventHandler
    {
        void OnTokenRefreshAsync(string newToken);
        void OnForegroundNotificationReceived(IDictionary<string, object> data);
        /// <summary>
        /// PushNotificationCategory resolves to this namespace's own enum, because types in the
        /// enclosing namespace take precedence over those brought in by a using directive.
        /// </summary>
        void OnBackgroundNotificationOpened(string id, PushNotificationCategory categoryType, IDictionary<string, object> data);
        void OnNotificationDeleted(IDictionary<string, object> data);
        /// <summary>
        /// PushNotificationError resolves to the local enum by the same rule.
        /// </summary>
        void OnNotificationError(PushNotificationError errorType, string message);
    }
}
