/*
 * Contract that turns a raw notification payload dictionary into a LorvavanNotification.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.Ess.Notifications
{
    public interface ILorvavanNotificationMapper
    {
        LorvavanNotification Map(IDictionary<string, object> notificationPayload);
    }
}
