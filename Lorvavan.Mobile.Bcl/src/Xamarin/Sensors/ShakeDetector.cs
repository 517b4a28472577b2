/*
 * Runs one async callback each time Xamarin.Essentials reports a shake. SetShakeDetectionCallback
 * first probes for an accelerometer, then subscribes OnShakeDetected to
 * Accelerometer.ShakeDetected and starts the sensor at UI speed; RemoveShakeDetectionCallback
 * undoes both. The isInShakeDetectionCallback flag drops shakes that arrive while the previous
 * callback's task is still running.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Logging;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.Sensors
{
    public class ShakeDetector : IShakeDetector
    {
        private bool isInShakeDetectionCallback;
        private readonly IAccelerometerService _accelerometerService;
        private readonly ILogger _logger;
        private Func<Task> _shakeDetectionCallback;

        public ShakeDetector(
            IAccelerometerService accelerometerService,
            ILogger logger)
        {
            _accelerometerService = accelerometerService;
            _logger = logger;
        }

        public bool CanDetectShake()
        {
            _logger.LogEmptyTrace();

            return _accelerometerService.CheckDeviceHasAccelerometer();
        }

        public void SetShakeDetectionCallback(
            Func<Task> shakeDetectionCallback)
        {
            _logger.LogEmptyTrace();

            // The probe leaves the sensor stopped, so both paths below start monitoring again.
            var canDetectShake = CanDetectShake();

            if (!canDetectShake)
            {
                _logger.LogWarning("Accelerometer is not supported, can't detect shake");

                return;
            }

            // A second call keeps the first callback and ignores the new one; it only restarts the
            // sensor, without adding another event subscription.
            if (_shakeDetectionCallback != null)
            {
                _logger.LogInfo("Shake detection callback is already set");

                _accelerometerService.StartMonitoring(SensorSpeed.UI);

                return;
            }

            // A null callback throws only here, after the support and already-set checks, so a
            // null passed when either of those returns goes unreported.
            _shakeDetectionCallback = shakeDetectionCallback ?? throw new ArgumentNullException(nameof(shakeDetectionCallback));

            Accelerometer.ShakeDetected += OnShakeDetected;
            _accelerometerService.StartMonitoring(SensorSpeed.UI);
        }

        public void RemoveShakeDetectionCallback()
        {
            _logger.LogEmptyTrace();

            _shakeDetectionCallback = null;

            Accelerometer.ShakeDetected -= OnShakeDetected;
            _accelerometerService.StopMonitoring();
        }

        private async void OnShakeDetected(
            object sender,
            EventArgs e)
        {
            _logger.LogEmptyTrace();

            // A shake during a running callback is logged and dropped, not queued.
            if (isInShakeDetectionCallback)
            {
                _logger.LogTrace("Callback is blocked");

                return;
            }

            isInShakeDetectionCallback = true;

            _logger.LogTrace("Invoking callback");

            // The flag is reset even if the callback throws, so later shakes are still handled.
            try
            {
                // If the callback was removed or returns a null task, Task.CompletedTask is
                // awaited instead.
                await (_shakeDetectionCallback?.Invoke() ?? Task.CompletedTask);

                _logger.LogTrace("After callback");
            }
            catch (Exception ex)
            {
                _logger.LogWarning($"Shake detection callback failed: {ex}");
            }
            finally
            {
                isInShakeDetectionCallback = false;
            }
        }
    }
}
