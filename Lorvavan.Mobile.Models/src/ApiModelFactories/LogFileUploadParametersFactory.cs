/*
 * Fills a single sample log-upload request. Unlike the other factories it takes a byte seed, so
 * seeds run from 0 to 255, and it has no collection method. Every GUID is new, the app fields are
 * fixed strings, and the time zone and timestamp come from the running machine at the moment of
 * the call.
 */
using System;
using Lorvavan.Common.Mobile.Models.ApiParameters;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class LogFileUploadParametersFactory
    {
        public static LogFileUploadParameters GetLogFileUploadParameters(byte seed)
        {
            var logFileUploadParameters = new LogFileUploadParameters
                                          {
                                              AppBuildNumber = "9999",
                                              AppPackageName = "com.lorvavan.mobile.xyz",
                                              AppVersion = "9999.99.99",
                                              ClientGuid = Guid.NewGuid(),
                                              DeviceTimeZone = TimeZoneInfo.Local.StandardName,
                                              DivisionGuid = Guid.NewGuid(),
                                              LogFileData = new byte[] { seed, seed, seed },
                                              MobileDeviceGuid = Guid.NewGuid(),
                                              ScreenshotImageData = new byte[] { seed, seed, seed },
                                              SubmissionTimestampUtc = DateTime.UtcNow.Ticks,
                                              UserGuid = Guid.NewGuid(),
                                              UserMessage = "This is a sample user message"
                                          };

            return logFileUploadParameters;
        }
    }
}
