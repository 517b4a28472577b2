// Stand-in for Xamarin.Essentials.Interfaces: IScreenshot and Screenshot, taking the stand-in phone's screen.
using System.Threading.Tasks;

namespace Xamarin.Essentials.Interfaces
{
    public interface IScreenshot
    {
        bool IsCaptureSupported { get; }
        Task<ScreenshotResult> CaptureAsync();
    }

    public class Screenshot : IScreenshot
    {
        public bool IsCaptureSupported => DeviceStandIn.CaptureScreen != null;

        public Task<ScreenshotResult> CaptureAsync()
        {
            // The bytes come from DeviceStandIn.CaptureScreen, not from the activity's window as
            // in Essentials.
            var capture = DeviceStandIn.CaptureScreen ?? throw new FeatureNotSupportedException("This device cannot take screenshots.");
            return Task.FromResult(new ScreenshotResult(capture()));
        }
    }
}
