/*
 * Kinds of push notification failure, with Unknown as the zero value.
 */
namespace Lorvavan.Mobile.Ess.Notifications
{
    public enum PushNotificationError
    {
        Unknown,
        PermissionDenied,
        RegistrationFailed,
        UnregistrationFailed
    }
}
