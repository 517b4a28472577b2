/*
 * Presents the device entries as one Device object. Get reads the Guid and the token through the
 * reader service and assembles them, Set splits a Device into two writer calls, and Remove clears
 * both keys through the deleter. Each call goes straight to the store with no caching, so a Get
 * after Set or Remove sees the stored state rather than a kept copy.
 */
using System;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class DevicePreferencesService : ILorvavanPreferencesService<Device>
    {

        private readonly IDevicePreferencesReaderService preferencesReader;
        private readonly IDevicePreferencesWriterService preferencesWriter;
        private readonly IDevicePreferencesDeleterService preferencesDeleter;

        public DevicePreferencesService(IDevicePreferencesReaderService pr,
            IDevicePreferencesWriterService pw,
            IDevicePreferencesDeleterService pd)
        {
            preferencesReader = pr;
            preferencesWriter = pw;
            preferencesDeleter = pd;
        }

        public Device Get()
        {
            Guid deviceGuid = preferencesReader.GetDeviceGuid();
            string notificationToken = preferencesReader.GetNotificationToken();

            var preferences = new Device
            {
                DeviceGlobalId = deviceGuid,
                NotificationToken = notificationToken
            };

            return preferences;
        }

        /// <summary>
        /// The token may be null here; the writer accepts a nullable string and passes it to SetKey
        /// as it is.
        /// </summary>
        public void Set(Device value)
        {
            preferencesWriter.SetDeviceGuid(value.DeviceGlobalId);
            preferencesWriter.SetNotificationToken(value.NotificationToken);
        }

        public void Remove()
        {
            preferencesDeleter.DeleteDeviceGuid();
            preferencesDeleter.DeleteNotificationToken();
        }
    }
}
