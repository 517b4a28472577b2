/*
 * Declares reads of the device Guid and the notification token string. The token read is marked
 * Obsolete.
 */
using System;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IDevicePreferencesReaderService
    {
        Guid GetDeviceGuid();

        [Obsolete("Replaced with IDeviceNotificationTokenManager.")]
        string GetNotificationToken();
    }
}
