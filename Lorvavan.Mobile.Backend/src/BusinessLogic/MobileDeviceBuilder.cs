/*
 * Builds the API's MobileDevice record for the device the app runs on, tied to a given user and
 * client. BuildMobileDevice reads the OS version, form factor and platform from the injected
 * retrievers, maps the last two into the API's DeviceType and OsType through the private
 * converters, and fills in a new object. Since both converters fall back to Other, an unrecognised
 * platform or form factor still yields a device instead of an exception.
 */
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
        /// Any form factor other than phone or tablet becomes Other, so no form factor is left
        /// without a device type.
        /// </summary>
        private DeviceType ConvertFormFactorToDeviceType(FormFactor formFactor)
        {
            switch (formFactor)
            {
                case FormFactor.Phone:  return DeviceType.Phone;
                case FormFactor.Tablet: return DeviceType.Tablet;
                default:                return DeviceType.Other;
            }
        }


        /// <summary>
        /// Any platform other than Android or iOS is reported as Other and never throws.
        /// </summary>
        private OsType ConvertPlatformToOsType(Platform platform)
        {
            switch (platform)
            {
                case Platform.Android: return OsType.Android;
                case Platform.iOS:     return OsType.iOS;
                default:               return OsType.Other;
            }
        }


        public MobileDevice BuildMobileDevice(Guid userGuid,
                                              Guid clientGuid)
        {
            logger.LogEmptyTrace();

            // Each call asks the retrievers again, so nothing from an earlier build is reused.
            String        osVersion  = osVersionRetriever.GetVersion();
            FormFactor    formFactor = platformRetriever.GetFormFactor();
            Platform      platform   = platformRetriever.GetPlatform();

            // For example, FormFactor.Tablet becomes DeviceType.Tablet, and the kiosk flag below
            // is then set from that result.
            DeviceType deviceType = ConvertFormFactorToDeviceType(formFactor);
            OsType     osType     = ConvertPlatformToOsType(platform);

            // IsKiosk is true exactly when the form factor was Tablet, so a phone or Other device
            // is never a kiosk, and every built device starts active.
            MobileDevice mobileDevice = new MobileDevice()
            {
                ClientsGlobalId = clientGuid,
                DeviceType      = deviceType,
                IsActive        = true,
                IsKiosk         = deviceType == DeviceType.Tablet,
                OsType          = osType,
                OsVersion       = osVersion,
                UserGlobalId    = userGuid
            };
            return mobileDevice;
        }
    }
}
