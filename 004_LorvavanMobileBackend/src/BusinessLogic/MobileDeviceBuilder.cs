using System;

using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Models.Api;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public class MobileDeviceBuilder : IMobileDeviceBuilder
    {
        readonly IOperatingSystemVersionRetriever osVersionRetriever;
        readonly IPlatformRetriever               platformRetriever;
        readonly ILogger                          logger;


        public MobileDeviceBuilder(IOperatingSystemVersionRetriever osvr,
                                   IPlatformRetriever               pr,
                                   ILogger                          l)
        {
            this.osVersionRetriever = osvr;
            this.platformRetriever  = pr;
            this.logger             = l;
        }


        /// <summary>
        /// Desktop and any unknown form factor both become WEBKIOSK, so no form factor is left
        /// without a device type.
        /// </summary>
        private DeviceType ConvertFormFactorToDeviceType(FormFactor formFactor)
        {
            switch (formFactor)
            {
                case FormFactor.PHONE:  return DeviceType.PHONE;
                case FormFactor.TABLET: return DeviceType.TABLET;
                case FormFactor.DESKTOP:return DeviceType.WEBKIOSK;
                default:                return DeviceType.WEBKIOSK;
            }
        }


        /// <summary>
        /// Any platform other than Android or iOS is reported as ELSE and never throws.
        /// </summary>
        private OsType ConvertPlatformToOsType(Platform platform)
        {
            switch (platform)
            {
                case Platform.ANDROID: return OsType.ANDROID;
                case Platform.IOS:     return OsType.IOS;
                default:               return OsType.ELSE;
            }
        }


        public MobileDevice BuildMobileDevice(Guid userGuid,
                                              Guid clientGuid)
        {
            logger.LogEmptyTrace();

            String        osVersion  = osVersionRetriever.GetVersion();
            FormFactor    formFactor = platformRetriever.GetFormFactor();
            Platform      platform   = platformRetriever.GetPlatform();

            DeviceType deviceType = ConvertFormFactorToDeviceType(formFactor);
            OsType     osType     = ConvertPlatformToOsType(platform);

            MobileDevice mobileDevice = new MobileDevice()
            {
                ClientsGlobalId = clientGuid,
                DeviceType      = deviceType,
                IsActive        = true,
                IsKiosk         = deviceType == DeviceType.TABLET,
                OsType          = osType,
                OsVersion       = osVersion,
                UserGlobalId    = userGuid
            };
            return mobileDevice;
        }
    }
}
