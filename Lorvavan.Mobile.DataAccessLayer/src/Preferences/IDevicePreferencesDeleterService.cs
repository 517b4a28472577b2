/*
 * Declares removal of the device Guid and the notification token. The token member is marked
 * Obsolete without the error flag, so callers still build but are warned.
 */
using System;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IDevicePreferencesDeleterService
    {
        void DeleteDeviceGuid();

        [Obsolete("Replaced with IDeviceNotificationTokenManager.")]
        void DeleteNotificationToken();
    }
}
