/*
 * Writes the device Guid and the notification token under "DeviceGlobalId" and
 * "NotificationToken". Unlike the registration writer's secure setters, this writer does not
 * replace a null token with an empty string but hands it to SetKey unchanged.
 */
using System;
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class DevicePreferencesWriterService : IDevicePreferencesWriterService
    {

        private readonly IPreferencesWriter preferencesWriter;

        public DevicePreferencesWriterService(IPreferencesWriter pw)
        {
            preferencesWriter = pw;
        }

        public void SetDeviceGuid(Guid deviceGuid)
        {
            preferencesWriter.SetKey("DeviceGlobalId", deviceGuid);
        }

        public void SetNotificationToken(string? notificationToken)
        {
            preferencesWriter.SetKey("NotificationToken", notificationToken);
        }
    }
}
