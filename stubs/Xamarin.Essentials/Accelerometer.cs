// Stand-in for Xamarin.Essentials: Accelerometer (shakes come from DeviceStandIn.Shake) and ScreenshotResult.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum SensorSpeed { Default, UI, Game, Fastest }

    public static class Accelerometer
    {
        public static bool IsMonitoring { get; private set; }

        public static event EventHandler ShakeDetected;

        /// <summary>
        /// sensorSpeed is ignored and no sensor is read. ShakeDetected fires only through
        /// DeviceStandIn.Shake, while Essentials detects shakes from accelerometer readings.
        /// </summary>
        public static void Start(SensorSpeed sensorSpeed)
        {
            if (!DeviceStandIn.HasAccelerometer) throw new FeatureNotSupportedException("Accelerometer is not supported on this device.");
            if (IsMonitoring) throw new InvalidOperationException("Accelerometer has already been started.");
            IsMonitoring = true;
        }

        public static void Stop() => IsMonitoring = false;

        internal static void Reset()
        {
            ShakeDetected = null;
            IsMonitoring = false;
        }

        internal static bool RaiseShake()
        {
            var handler = ShakeDetected;
            if (!IsMonitoring || handler == null) return false;
            handler(null, EventArgs.Empty);
            return true;
        }
    }

    public class ScreenshotResult
    {
        readonly byte[] png;
        internal ScreenshotResult(byte[] png) => this.png = png;

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(new MemoryStream(png, false));
    }
}
