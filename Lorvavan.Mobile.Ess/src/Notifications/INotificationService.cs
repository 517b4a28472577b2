/*
 * Contract that exposes the current push notification token as a string.
 */
namespace Lorvavan.Mobile.Ess.Notifications
{
    public interface INotificationService
    {
        string GetCurrentToken();
    }
}
