/*
 * Bundles a diagnostic upload into one request body: app build, package and version; client,
 * division, device and user identity; device make, model, platform, OS version and time zone; an
 * optional user message; and the raw log file and screenshot as byte arrays. Every Guid is
 * nullable so it can be left null, and the submission time travels as a long rather than a
 * DateTime.
 */
using System;

namespace Lorvavan.Common.Mobile.Models.ApiParameters
{
    public class LogFileUploadParameters
    {
        public string AppBuildNumber { get; set; }
        public string AppPackageName { get; set; }
        public string AppVersion { get; set; }
        public Guid? ClientGuid { get; set; }
        public string ClientName { get; set; }
        public string DeviceTimeZone { get; set; }
        public Guid? DivisionGuid { get; set; }
        public string DivisionName { get; set; }
        public byte[] LogFileData { get; set; }
        public Guid? MobileDeviceGuid { get; set; }
        public string MobileDeviceMake { get; set; }
        public string MobileDeviceModel { get; set; }
        public string MobileDeviceOperatingSystemVersion { get; set; }
        public string MobileDevicePlatform { get; set; }
        public byte[] ScreenshotImageData { get; set; }
        public long SubmissionTimestampUtc { get; set; }
        public Guid? UserGuid { get; set; }
        public string UserLoginName { get; set; }
        public string UserMessage { get; set; }
    }
}
