/*
 * Notification category choices; Default comes first, so it is the enum's zero value.
 */
namespace Lorvavan.Mobile.Ess.Notifications
{
    public enum PushNotificationCategory
    {
        Default,
        Custom,
        Dismiss
    }
}
