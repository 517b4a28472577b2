/*
 * Decides which server URL and portal host the app talks to. Each getter first reads the stored
 * preference and returns it when it is neither null nor empty. Otherwise it picks the default for
 * the detected build configuration, writes that value back through the preferences writer, and
 * returns it, so later calls return the stored value and skip detection. A value written to these
 * preferences elsewhere therefore overrides the build default.
 */
using System;

using Lorvavan.Mobile.Bcl.Diagnostics;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.DataAccessLayer.Preferences;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public class ServerSelector : IServerSelector
    {
        /// <summary>
        /// Read and write services for the same stored hostname and portal host; GetServerUrl and
        /// GetDomainName read through the reader and save their computed default through the
        /// writer.
        /// </summary>
        readonly IConnectionInformationPreferencesReaderService connectionInformationPreferencesReaderService;
        readonly IConnectionInformationPreferencesWriterService connectionInformationPreferencesWriterService;
        readonly IPlatformRetriever platformRetriever;
        readonly ISimulatorDetector simulatorDetector;
        readonly IBuildConfigurationDetector buildConfigurationDetector;


        public String ProductionServerUrl      { get { return "https://server.portal.example"; } }
        public String ProductionDefaultPortalHost { get { return "global.portal.example"; } }

        public String HotfixServerUrl      { get { return "https://hotfix-server.staging.example/"; } }
        /// <summary>
        /// Hotfix shares the Beta portal host, so changing Beta's host also changes Hotfix's.
        /// </summary>
        public String HotfixDefaultPortalHost { get { return this.BetaDefaultPortalHost; } }

        public String BetaServerUrl      { get { return "https://server.staging.example"; } }
        public String BetaDefaultPortalHost { get { return "sandglobal-portal.staging.example"; } }

        public String AlphaServerUrl      { get { return "https://develop-server.sandbox.example"; } }
        /// <summary>
        /// Alpha shares the Debug portal host in the same way.
        /// </summary>
        public String AlphaDefaultPortalHost { get { return this.DebugDefaultPortalHost; } }

        /// <summary>
        /// Has no portal host counterpart; GetDomainName picks the Debug or UiTest host even on the
        /// emulator.
        /// </summary>
        public String AndroidEmulatorServerUrl { get { return "http://10.0.2.2"; } }
        public String DebugServerUrl           { get { return "http://dev-server.example:2535"; } }
        public String DebugDefaultPortalHost      { get { return "dev.global.example"; } }

        public String UiTestServerUrl      { get { return "UiTestPlaceholder"; } }
        public String UiTestDefaultPortalHost { get { return "UiTestPlaceholder"; } }


        public ServerSelector(IConnectionInformationPreferencesReaderService ciprs,
                              IConnectionInformationPreferencesWriterService cipws,
                              IPlatformRetriever                             pr,
                              ISimulatorDetector                             sd,
                              IBuildConfigurationDetector                    bcd)
        {
            this.connectionInformationPreferencesReaderService = ciprs;
            this.connectionInformationPreferencesWriterService = cipws;
            this.platformRetriever                             = pr;
            this.simulatorDetector                             = sd;
            this.buildConfigurationDetector                    = bcd;
        }


        private String GetServerUrlFromPreferences()
        {
            String serverUrl = this.connectionInformationPreferencesReaderService.GetHostname();
            return serverUrl;
        }


        private void UpdateServerUrlInPreferences(String serverUrl)
        {
            this.connectionInformationPreferencesWriterService.SetHostname(serverUrl);
        }


        private String GetSelectedDomainFromPreferences()
        {
            String domainName = this.connectionInformationPreferencesReaderService.GetPortalHost();
            return domainName;
        }


        private void UpdateSelectedDomainInPreferences(String domainName)
        {
            this.connectionInformationPreferencesWriterService.SetPortalHost(domainName);
        }


        /// <summary>
        /// Returns true only on Android when the simulator detector reports an emulator; on any
        /// other platform the detector is not consulted.
        /// </summary>
        private Boolean CheckIsAndroidEmulator()
        {
            Platform platform = this.platformRetriever.GetPlatform();
            if (platform != Platform.Android) { return false; }

            Boolean isEmulator = this.simulatorDetector.IsRunningOnSimulator();
            return isEmulator;
        }


        public String GetServerUrl()
        {
            String selectedServerUrl = this.GetServerUrlFromPreferences();
            // Null and empty both count as no selection, so an empty stored hostname falls through
            // to the build default and is overwritten.
            if (!String.IsNullOrEmpty(selectedServerUrl)) { return selectedServerUrl; }

            String serverUrl;

            // The emulator check runs on every call, but only the Debug and UiTest cases use its
            // result.
            Boolean isAndroidEmulator = this.CheckIsAndroidEmulator();
            BuildConfiguration buildConfiguration = this.buildConfigurationDetector.GetBuildConfiguration();
            // Example: a Debug build on an Android emulator with no stored hostname gets the
            // emulator URL, while the same build on iOS gets the Debug URL because
            // CheckIsAndroidEmulator returns false there.
            switch (buildConfiguration)
            {
                case BuildConfiguration.Production: serverUrl = this.ProductionServerUrl; break;
                case BuildConfiguration.Hotfix:     serverUrl = this.HotfixServerUrl;     break;
                case BuildConfiguration.Beta:       serverUrl = this.BetaServerUrl;       break;
                case BuildConfiguration.Alpha:      serverUrl = this.AlphaServerUrl;      break;
                case BuildConfiguration.Debug:      serverUrl = isAndroidEmulator ? this.AndroidEmulatorServerUrl : this.DebugServerUrl;      break;
                case BuildConfiguration.UiTest:     serverUrl = isAndroidEmulator ? this.AndroidEmulatorServerUrl : this.UiTestServerUrl;      break;
                // An unknown configuration throws before anything is written, so the stored
                // hostname stays null or empty.
                default: throw new NotSupportedException($"Unhandled build configuration: {buildConfiguration}");
            }

            // Persisting the chosen default pins it: the next call returns it from preferences
            // even if the build configuration or emulator state would now choose differently.
            this.UpdateServerUrlInPreferences(serverUrl);

            return serverUrl;
        }


        public String GetDomainName()
        {
            String selectedDomainName = this.GetSelectedDomainFromPreferences();
            // Same fallback rule as GetServerUrl, applied to the stored portal host.
            if (!String.IsNullOrEmpty(selectedDomainName)) { return selectedDomainName; }

            String domainName;

            BuildConfiguration buildConfiguration = this.buildConfigurationDetector.GetBuildConfiguration();
            switch (buildConfiguration)
            {
                case BuildConfiguration.Production: domainName = this.ProductionDefaultPortalHost; break;
                case BuildConfiguration.Hotfix:     domainName = this.HotfixDefaultPortalHost;     break;
                case BuildConfiguration.Beta:       domainName = this.BetaDefaultPortalHost;       break;
                case BuildConfiguration.Alpha:      domainName = this.AlphaDefaultPortalHost;      break;
                case BuildConfiguration.Debug:      domainName = this.DebugDefaultPortalHost;      break;
                case BuildConfiguration.UiTest:     domainName = this.UiTestDefaultPortalHost;     break;
                default: throw new NotSupportedException($"Unhandled build configuration: {buildConfiguration}");
            }

            // As with the server URL, the chosen host is saved so later calls return it straight
            // from preferences.
            this.UpdateSelectedDomainInPreferences(domainName);

            return domainName;
        }
    }
}
