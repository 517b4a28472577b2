/*
 * Starts App Center analytics and crash reporting for release-type builds, choosing the secret
 * pair that matches the detected build configuration. Debug and UiTest builds return before
 * anything is registered. Before starting, it hooks a callback that attaches the newest log file
 * to each error report.
 */
using System;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Lorvavan.Mobile.Bcl.Diagnostics;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Ess.FileSystem;

namespace Lorvavan.Mobile.Ess.Initialization
{
	public static class MsAppCenterBootstrapper
	{
		private const string IOS_ALPHA_KEY = "<ios-alpha-app-secret>";
		private const string IOS_BETA_KEY = "<ios-beta-app-secret>";
		private const string IOS_HOTFIX_KEY = "<ios-beta-app-secret>";
		private const string IOS_PROD_KEY = "<ios-production-app-secret>";

		private const string ANDROID_ALPHA_KEY = "<android-alpha-app-secret>";
		private const string ANDROID_BETA_KEY = "<android-beta-app-secret>";
		private const string ANDROID_HOTFIX_KEY = "<android-beta-app-secret>";
		private const string ANDROID_PROD_KEY = "<android-production-app-secret>";

		/// <summary>
		/// Maps each release configuration to its Android and iOS secret pair. Any other value,
		/// Debug included, throws, so BootstrapAppCenter must filter those out before calling this.
		/// </summary>
		private static string GetApiConnectionString(BuildConfiguration buildConfiguration)
		{
			switch (buildConfiguration)
			{
				case BuildConfiguration.Alpha:
					return GetApiConnectionString(ANDROID_ALPHA_KEY, IOS_ALPHA_KEY);
				case BuildConfiguration.Beta:
					return GetApiConnectionString(ANDROID_BETA_KEY, IOS_BETA_KEY);
				case BuildConfiguration.Hotfix:
					return GetApiConnectionString(ANDROID_HOTFIX_KEY, IOS_HOTFIX_KEY);
				case BuildConfiguration.Production:
					return GetApiConnectionString(ANDROID_PROD_KEY, IOS_PROD_KEY);
				default:
					throw new NotSupportedException($"Unhandled build configuration: {buildConfiguration}");
			}
		}

		private static string GetApiConnectionString(string androidKey, string iosKey)
		{
			// Builds App Center's combined secret string with one key per platform; the SDK uses
			// the entry for the platform it runs on.
			return $"android={androidKey};ios={iosKey}";
		}

		private static ErrorAttachmentLog[] OnGetErrorAttachments(ErrorReport errorReport)
		{
			// This is resolved from IocAdapter when a report is prepared, so the file-system
			// services must be registered by then.
			var fileRetriever = IocAdapter.Get<ILogFileRetriever>();
			var lastLogFileBinary = fileRetriever.GetBinaryOfLastLogFile();

			// The attachment is named after the report id with a .txt extension. If no log file
			// exists, the binary is empty.
			var attachment = ErrorAttachmentLog.AttachmentWithBinary(lastLogFileBinary, errorReport.Id + ".txt", "text/plain");

			return new[] { attachment };
		}

		public static void BootstrapAppCenter()
		{
			var buildConfigDetector = IocAdapter.Get<IBuildConfigurationDetector>();
			var buildConfig = buildConfigDetector.GetBuildConfiguration();

			if (buildConfig == BuildConfiguration.Debug || buildConfig == BuildConfiguration.UiTest)
				return;

			// Subscribed before AppCenter.Start so the handler is already in place when Crashes
			// begins processing reports.
			Microsoft.AppCenter.Crashes.Crashes.GetErrorAttachments += OnGetErrorAttachments;

			var apiConnection = GetApiConnectionString(buildConfig);

			// Crashes and Analytics are started together with the single combined secret string.
			AppCenter.Start(apiConnection, typeof(Analytics), typeof(Crashes));
		}
	}
}
