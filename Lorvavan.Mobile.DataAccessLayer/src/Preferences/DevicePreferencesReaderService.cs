/*
 * Reads the device identifier as a Guid and the notification token as a string from the plain
 * preferences store. The typed Guid read pairs with the device writer's typed SetKey call, which
 * stores a Guid under the same key.
 */
using System;
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class DevicePreferencesReaderService : IDevicePreferencesReaderService
    {

        private readonly IPreferencesReader preferencesReader;

        public DevicePreferencesReaderService(IPreferencesReader pr)
        {
            preferencesReader = pr;
        }

        public Guid GetDeviceGuid()
        {
            Guid deviceGuid = preferencesReader.GetKeyValueOrDefault<Guid>("DeviceGlobalId");
            return deviceGuid;
        }

        public string GetNotificationToken()
        {
            string notificationToken = preferencesReader.GetKeyValueOrDefault<string>("NotificationToken");
            return notificationToken;
        }
    }
}
