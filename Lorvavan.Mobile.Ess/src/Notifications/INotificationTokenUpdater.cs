/*
 * Contract that updates the notification token, optionally from a given new token, and returns
 * success.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Ess.Notifications
{
    public interface INotificationTokenUpdater
    {
        Task<bool> UpdateNotificationTokenAsync();
        Task<bool> UpdateNotificationTokenAsync(string newToken);
    }
}
