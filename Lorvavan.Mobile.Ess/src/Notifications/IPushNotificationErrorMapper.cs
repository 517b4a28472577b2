/*
 * Two-way mapping between this namespace's PushNotificationError and
 * FirebasePushNotificationErrorType, with the overload chosen by the argument's type.
 */
using Plugin.FirebasePushNotification;

namespace Lorvavan.Mobile.Ess.Notifications
{
    public interface IPushNotificationErrorMapper
    {
        PushNotificationError Map(FirebasePushNotificationErrorType pushNotificationErrorType);
        FirebasePushNotificationErrorType Map(PushNotificationError pushNotificationError);
    }
}
