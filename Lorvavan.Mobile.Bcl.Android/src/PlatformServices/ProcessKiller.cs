using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;

namespace Lorvavan.Mobile.Bcl.Android.PlatformServices
{
    /// <summary>
    /// Ends the app's own process.
    /// </summary>
    public class ProcessKiller : IProcessKiller
    {
        public void Kill() => global::Android.OS.Process.KillProcess(global::Android.OS.Process.MyPid());
    }
}
