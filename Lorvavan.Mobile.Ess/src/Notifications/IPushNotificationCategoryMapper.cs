/*
 * Two-way mapping between this namespace's PushNotificationCategory and NotificationCategoryType,
 * with the overload chosen by the argument's type.
 */
using Plugin.FirebasePushNotification;

namespace Lorvavan.Mobile.Ess.Notifications
{
    public interface IPushNotificationCategoryMapper
    {
        PushNotificationCategory Map(NotificationCategoryType notificationCategoryType);
        NotificationCategoryType Map(PushNotificationCategory pushNotificationCategory);
    }
}
