/*
 * Removes the device identifier and notification token from the plain preferences store. The Guid
 * is kept under the key "DeviceGlobalId", so it is this key string, not the method name, that must
 * match the reader and writer.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class DevicePreferencesDeleterService : IDevicePreferencesDeleterService
    {

        private readonly IPreferencesWriter preferencesWriter;

        public DevicePreferencesDeleterService(IPreferencesWriter pw)
        {
            preferencesWriter = pw;
        }

        public void DeleteDeviceGuid()
        {
            preferencesWriter.RemoveKeyIfExists("DeviceGlobalId");
        }

        public void DeleteNotificationToken()
        {
            preferencesWriter.RemoveKeyIfExists("NotificationToken");
        }
    }
}
