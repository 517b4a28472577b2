/*
 * Builds one LogFileUploadParameters for an issue report from several sources: app build, package
 * and version strings; user, client and division identifiers and names from user preferences; the
 * device guid from device preferences; the device's make, model, OS version and platform; the
 * local time zone; the bytes of the last log file; and a screenshot. The screenshot is the only
 * awaited step. Every other value is read synchronously while the object initializer runs, after
 * the screenshot has completed.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Mobile.Models.ApiParameters;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.App;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Bcl.Xamarin.Screenshots;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.FileSystem;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class LogFileUploadParametersProvider : ILogFileUploadParametersProvider
	{
		private readonly IAppInformationRetriever appInformationRetriever;
		private readonly IDevicePreferencesReaderService devicePreferencesReaderService;
		private readonly ILogFileRetriever logFileRetriever;
		private readonly ILogger logger;
		private readonly IMobileDeviceInfoRetriever mobileDeviceInfoRetriever;
		private readonly IScreenshotService screenshotService;
		private readonly IUserPreferencesReaderService userPreferencesReaderService;

		/// <summary>
		/// Dependencies are stored as given, with no null checks, so a missing one only shows up
		/// when GetLogFileUploadParametersAsync uses it.
		/// </summary>
		public LogFileUploadParametersProvider(IAppInformationRetriever air, IDevicePreferencesReaderService dprs,
			ILogFileRetriever lfr, ILogger l, IMobileDeviceInfoRetriever mdir, IScreenshotService ss,
			IUserPreferencesReaderService uprs)
		{
			appInformationRetriever = air;
			devicePreferencesReaderService = dprs;
			logFileRetriever = lfr;
			logger = l;
			mobileDeviceInfoRetriever = mdir;
			screenshotService = ss;
			userPreferencesReaderService = uprs;
		}

		/// <summary>
		/// A guid that was never stored reads as Guid.Empty and is sent as null.
		/// </summary>
		private static Guid? ToNullable(Guid guid) => guid == Guid.Empty ? (Guid?)null : guid;

		public async Task<LogFileUploadParameters> GetLogFileUploadParametersAsync()
		{
			logger.LogEmptyTrace();

			// The screenshot is taken first, so it shows the screen the user was on.
			var screenshotImageData = await screenshotService.TakeScreenshotAsync();

			// Any getter that throws faults the whole task and no parameters are returned.
			// SubmissionTimestampUtc is a count of 100-nanosecond ticks from DateTime.MinValue in
			// UTC, not a Unix time. DeviceTimeZone is the local zone's Id as the platform reports
			// it.
			return new LogFileUploadParameters
			{
				AppBuildNumber = appInformationRetriever.GetBuildString(),
				AppPackageName = appInformationRetriever.GetPackageName(),
				AppVersion = appInformationRetriever.GetVersionString(),
				ClientGuid = ToNullable(userPreferencesReaderService.GetClientGuid()),
				ClientName = userPreferencesReaderService.GetClientName(),
				DeviceTimeZone = TimeZoneInfo.Local.Id,
				DivisionGuid = ToNullable(userPreferencesReaderService.GetDivisionGuid()),
				DivisionName = userPreferencesReaderService.GetDivisionName(),
				LogFileData = logFileRetriever.GetBinaryOfLastLogFile(),
				MobileDeviceGuid = ToNullable(devicePreferencesReaderService.GetDeviceGuid()),
				MobileDeviceMake = mobileDeviceInfoRetriever.GetManufacturer(),
				MobileDeviceModel = mobileDeviceInfoRetriever.GetModel(),
				MobileDeviceOperatingSystemVersion = mobileDeviceInfoRetriever.GetOperatingSystemVersion(),
				MobileDevicePlatform = mobileDeviceInfoRetriever.GetPlatform(),
				ScreenshotImageData = screenshotImageData,
				SubmissionTimestampUtc = DateTime.UtcNow.Ticks,
				UserGuid = ToNullable(userPreferencesReaderService.GetUserGuid()),
				UserLoginName = userPreferencesReaderService.GetLoginName()
			};
		}
	}
}
