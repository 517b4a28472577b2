/*
 * Guesses whether the app runs on an emulator by testing the Build fingerprint, model,
 * manufacturer, brand, device, product and hardware strings against fixed markers; the first match
 * short-circuits to true.
 */
using Android.OS;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;

namespace Lorvavan.Mobile.Bcl.Android.PlatformServices
{
    /// <summary>
    /// True on an emulator: its build names carry "generic", "emulator" or "sdk".
    /// </summary>
    public class AndroidSimulatorDetector : ISimulatorDetector
    {
        /// <summary>
        /// All tests are case-sensitive, so "Emulator" matches but "emulator" in a model name does
        /// not.
        /// </summary>
        public bool IsRunningOnSimulator() =>
            Build.Fingerprint.StartsWith("generic")
            || Build.Fingerprint.StartsWith("unknown")
            || Build.Model.Contains("google_sdk")
            || Build.Model.Contains("Emulator")
            || Build.Model.Contains("Android SDK built for")
            || Build.Manufacturer.Contains("Genymotion")
            || (Build.Brand.StartsWith("generic") && Build.Device.StartsWith("generic"))
            || Build.Product.Contains("sdk")
            || Build.Hardware.Contains("goldfish")
            || Build.Hardware.Contains("ranchu");
    }
}
