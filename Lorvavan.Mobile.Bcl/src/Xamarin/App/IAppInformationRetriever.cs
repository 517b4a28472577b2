/*
 * Reads the app's name, build string, package name and version, the version as a System.Version or
 * as text, and shows a settings UI.
 */
using System;

namespace Lorvavan.Mobile.Bcl.Xamarin.App
{
    public interface IAppInformationRetriever
    {
        string GetAppName();

        string GetBuildString();

        string GetPackageName();

        Version GetVersion();

        string GetVersionString();

        void ShowSetingsUi();
    }
}
