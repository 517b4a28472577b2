/*
 * Returns the user-visible Android release string from Build, such as "13", rather than the
 * numeric API level.
 */
using Android.OS;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;

namespace Lorvavan.Mobile.Bcl.Android.PlatformServices
{
    /// <summary>
    /// The Android release, e.g. "13".
    /// </summary>
    public class AndroidOperatingSystemVersionRetriever : IOperatingSystemVersionRetriever
    {
        public string GetVersion() => Build.VERSION.Release;
    }
}
