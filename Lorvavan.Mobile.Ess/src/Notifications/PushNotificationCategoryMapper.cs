/*
 * Translates between the Firebase plugin's NotificationCategoryType and the app's
 * PushNotificationCategory in both directions, matching Default, Custom and Dismiss by name.
 */
using System;
using Plugin.FirebasePushNotification;

namespace Lorvavan.Mobile.Ess.Notifications
{
    public class PushNotificationCategoryMapper : IPushNotificationCategoryMapper
    {
        #region Public Functions

        /// <summary>
        /// Maps plugin to app; the registrar calls this for opened notifications. Any value outside
        /// the three listed throws NotSupportedException with the value in its message.
        /// </summary>
        public PushNotificationCategory Map(NotificationCategoryType notificationCategoryType)
        {
            switch (notificationCategoryType)
            {
                case NotificationCategoryType.Default:
                    return PushNotificationCategory.Default;
                case NotificationCategoryType.Custom:
                    return PushNotificationCategory.Custom;
                case NotificationCategoryType.Dismiss:
                    return PushNotificationCategory.Dismiss;
                default:
                    throw new NotSupportedException($"Unhandled category: {notificationCategoryType}");
            }
        }

        /// <summary>
        /// Maps app to plugin, the inverse of the overload above, with the same three cases and the
        /// same exception for anything else, so a round trip returns the starting value.
        /// </summary>
        public NotificationCategoryType Map(PushNotificationCategory pushNotificationCategory)
        {
            switch (pushNotificationCategory)
            {
                case PushNotificationCategory.Default:
                    return NotificationCategoryType.Default;
                case PushNotificationCategory.Custom:
                    return NotificationCategoryType.Custom;
                case PushNotificationCategory.Dismiss:
                    return NotificationCategoryType.Dismiss;
                default:
                    throw new NotSupportedException($"Unhandled category: {pushNotificationCategory}");
            }
        }

        #endregion
    }
}
