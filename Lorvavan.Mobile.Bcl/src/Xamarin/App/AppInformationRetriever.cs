/*
 * Exposes Xamarin.Essentials AppInfo through the IAppInformationRetriever instance interface.
 * Every method reads or calls the static AppInfo directly, with no caching.
 */
using System;
using Xamarin.Essentials.Interfaces;

namespace Lorvavan.Mobile.Bcl.Xamarin.App {

    public class AppInformationRetriever : IAppInformationRetriever {

        public string GetAppName() {
            // The global:: prefix is required because, inside Lorvavan.Mobile.Bcl.Xamarin, the
            // name Xamarin would resolve to that namespace.
            return global::Xamarin.Essentials.AppInfo.Name;
        }

        public string GetBuildString() {
            return global::Xamarin.Essentials.AppInfo.BuildString;
        }

        public string GetPackageName() {
            return global::Xamarin.Essentials.AppInfo.PackageName;
        }

        public Version GetVersion() {
            return global::Xamarin.Essentials.AppInfo.Version;
        }

        public string GetVersionString() {
            return global::Xamarin.Essentials.AppInfo.VersionString;
        }

        public void ShowSetingsUi() {
            global::Xamarin.Essentials.AppInfo.ShowSettingsUI();
        }
    }
}
