/*
 * Declares writes of the device Guid and the notification token. The token setter is marked
 * Obsolete, like the matching read and delete members.
 */
using System;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IDevicePreferencesWriterService
    {
        void SetDeviceGuid(
            Guid deviceGuid);

        [Obsolete("Replaced with IDeviceNotificationTokenManager.")]
        void SetNotificationToken(
            string notificationToken);
    }
}
