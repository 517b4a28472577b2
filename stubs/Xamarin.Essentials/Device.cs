// Stand-in for Xamarin.Essentials: Connectivity, AppInfo, DeviceInfo and DeviceDisplay of the stand-in phone.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        /// <summary>
        /// Reads DeviceStandIn.NetworkAccess and never raises a change event, while Essentials asks
        /// the system's connectivity service and reports changes.
        /// </summary>
        public static NetworkAccess NetworkAccess => DeviceStandIn.NetworkAccess;
    }

    public static class AppInfo
    {
        public static string Name => DeviceStandIn.AppName;
        public static string PackageName => DeviceStandIn.PackageName;
        public static string VersionString => DeviceStandIn.AppVersion;
        public static Version Version => Version.Parse(DeviceStandIn.AppVersion);
        public static string BuildString => DeviceStandIn.AppBuild;

        /// <summary>
        /// Only records the request in DeviceStandIn.Requests and on the console. Essentials opens
        /// the system's settings page for the app.
        /// </summary>
        public static void ShowSettingsUI() => DeviceStandIn.Record($"settings of {PackageName} opened");
    }

    public readonly struct DevicePlatform
    {
        readonly string name;
        DevicePlatform(string name) => this.name = name;
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public override string ToString() => name ?? "Unknown";
    }

    public static class DeviceInfo
    {
        public static string Manufacturer => DeviceStandIn.Manufacturer;
        public static string Model => DeviceStandIn.Model;
        public static string VersionString => DeviceStandIn.OsVersion;
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        /// <summary>In pixels.</summary>
        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => DeviceStandIn.Display;
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException() { }
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException() { }
        public FeatureNotEnabledException(string message) : base(message) { }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message) { }
    }
}
