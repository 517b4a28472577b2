/*
 * Wraps the static Xamarin.Essentials Accelerometer with logging and guards, so starting a running
 * sensor or stopping a stopped one does nothing. CheckDeviceHasAccelerometer probes for support by
 * starting the sensor and stopping it again. It reports an unsupported device to analytics and any
 * other failure to both the error and analytics loggers.
 */
using System;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.Sensors
{
    public class AccelerometerService : IAccelerometerService
    {
        private readonly IAppCenterAnalyticsLogger _appCenterAnalyticsLogger;
        private readonly IAppCenterErrorLogger _appCenterErrorLogger;
        private readonly ILogger _logger;

        public AccelerometerService(
            IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
            IAppCenterErrorLogger appCenterErrorLogger,
            ILogger logger)
        {
            _appCenterAnalyticsLogger = appCenterAnalyticsLogger;
            _appCenterErrorLogger = appCenterErrorLogger;
            _logger = logger;
        }

        public bool CheckIsMonitoring()
        {
            var isMonitoring = Accelerometer.IsMonitoring;

            _logger.LogTrace($"{nameof(isMonitoring)}: {isMonitoring}");

            return isMonitoring;
        }

        public bool CheckDeviceHasAccelerometer()
        {
            _logger.LogEmptyTrace();

            try
            {
                // Accelerometer.Start throws FeatureNotSupportedException on a device without the
                // sensor, which is how the probe tells lack of support apart from other failures.
                StartMonitoring();

                return true;
            }
            catch (FeatureNotSupportedException ex)
            {
                _logger.LogError(ex);

                _appCenterAnalyticsLogger.LogEventAsync("Accelerometer not supported");

                return false;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                _appCenterErrorLogger.LogError(ex);
                _appCenterAnalyticsLogger.LogEventAsync(
                    "Unable to determine whether the device has an accelerometer",
                    "ExceptionMessage", ex.Message);

                return false;
            }
            finally
            {
                // This runs on success too, so the sensor is stopped even if it was running before
                // the call; callers that need readings must start monitoring again, as
                // ShakeDetector does.
                StopMonitoring();
            }
        }

        public void StartMonitoring()
        {
            StartMonitoring(SensorSpeed.Game);
        }

        public void StartMonitoring(
            SensorSpeed sensorSpeed)
        {
            _logger.LogTrace($"{nameof(sensorSpeed)}: {sensorSpeed}");

            var isMonitoring = CheckIsMonitoring();

            // If the sensor is already running, the requested speed is ignored: a sensor started
            // at Game stays at Game when StartMonitoring(SensorSpeed.UI) is called.
            if (isMonitoring)
                return;

            Accelerometer.Start(sensorSpeed);
        }

        public void StopMonitoring()
        {
            _logger.LogEmptyTrace();

            var isMonitoring = CheckIsMonitoring();

            if (!isMonitoring)
                return;

            Accelerometer.Stop();
        }
    }
}
