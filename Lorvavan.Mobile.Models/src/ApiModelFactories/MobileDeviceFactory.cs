/*
 * Creates sample MobileDevice records fixed to a phone on Android, with the seed as OsVersion and
 * a fresh GUID for every identifier, including the notification token in string form.
 * GetMobileDevices yields seeds 1 through count.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class MobileDeviceFactory
    {
        public static MobileDevice GetMobileDevice(int seed)
        {
            var mobileDevice = new MobileDevice
                               {
                                   ClientsGlobalId = Guid.NewGuid(),
                                   DeviceType = DeviceType.Phone,
                                   IsActive = seed % 2 == 0,
                                   IsKiosk = seed % 2 == 0,
                                   MobileDeviceGlobalId = Guid.NewGuid(),
                                   NotificationToken = Guid.NewGuid().ToString(),
                                   OLocatioinGlobalID = Guid.NewGuid(),
                                   OLocationGlobalId = Guid.NewGuid(),
                                   OsType = OsType.Android,
                                   OsVersion = seed.ToString(),
                                   UserGlobalId = Guid.NewGuid()
                               };

            return mobileDevice;
        }

        public static IEnumerable<MobileDevice> GetMobileDevices(int count)
        {
            for (var i = 0; i < count; i++)
                yield return GetMobileDevice(i + 1);
        }
    }
}
