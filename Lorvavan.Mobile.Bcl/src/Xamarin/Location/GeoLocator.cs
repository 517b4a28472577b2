using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.Location
{
    /// <summary>
    /// Wraps Xamarin.Essentials Geolocation with timing logs, capability checks and a cancellable
    /// polling loop that waits one second between requests.
    /// </summary>
    public class GeoLocator : IGeoLocator
    {
        #region Data Members

        /// <summary>
        /// Shared by every polling loop started from this instance. A new one is created only when
        /// none exists or the last one was cancelled.
        /// </summary>
        private CancellationTokenSource gpsPollingCancellationTokenSource;
        private readonly IAppCenterErrorLogger appCenterErrorLogger;
        private readonly ILogger logger;

        /// <summary>
        /// Applied by every overload that takes no timeout.
        /// </summary>
        private readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.Zero;
        private const GeolocationAccuracy DEFAULT_GPS_ACCURACY = GeolocationAccuracy.Default;

        #endregion

        #region Constructors

        public GeoLocator(IAppCenterErrorLogger acel, ILogger l)
        {
            appCenterErrorLogger = acel;
            logger = l;
        }

        #endregion

        #region Implementation of IGeoLocator

        /// <summary>
        /// Checks the capabilities of the location by trying to get the current gps location.
        /// If a valid gps coordinate is received it returns the capabillitystatus of 'Fully supported'.
        /// </summary>
        /// <returns>The location capabilities.</returns>
        public Task<LocationCapabilityStatus> CheckLocationCapabilitiesAsync()
        {
            // Only the failure type matters here. Any non-faulted completion, even one with a null
            // location, counts as FullySupported.
            return GetCurrentLocationAsync(GeolocationAccuracy.Lowest, TimeSpan.FromMilliseconds(5)).ContinueWith(locateTask =>
            {
                if (locateTask.IsFaulted)
                {
                    // The exception may be nested, because the inner continuation rethrows through
                    // Result. The single exception picked here decides the status.
                    var firstNonDefaultException = locateTask.Exception.GetFirstLegitimateException();

                    appCenterErrorLogger.LogError(firstNonDefaultException);

                    // Matched by simple type name, so a subclass with another name falls through
                    // to Unknown.
                    switch (firstNonDefaultException.GetType().Name)
                    {
                        case nameof(FeatureNotSupportedException):
                            return LocationCapabilityStatus.NoGpsAntenna;
                        case nameof(FeatureNotEnabledException):
                            return LocationCapabilityStatus.GpsDisabled;
                        case nameof(PermissionException):
                            return LocationCapabilityStatus.PermissionDenied;
                        default:
                            return LocationCapabilityStatus.Unknown;
                    }
                }

                return LocationCapabilityStatus.FullySupported;
            });
        }

        /// <summary>
        /// Gets the current location. Awaiting this function call is optional, as it does not guarantee until the device gets
        /// the locations from the Gps sensor.
        /// </summary>
        public Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync()
        {
            return GetCurrentLocationAsync(DEFAULT_GPS_ACCURACY, DEFAULT_TIMEOUT, CancellationToken.None);
        }

        /// <summary>
        /// Gets the current location with the default accuracy
        /// </summary>
        public Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync(CancellationToken cancelToken)
        {
            return GetCurrentLocationAsync(DEFAULT_GPS_ACCURACY, DEFAULT_TIMEOUT, cancelToken);
        }

        /// <summary>
        /// Gets the current location using the give gpsAccuracy and default timeout
        /// </summary>
        /// <param name="gpsAccuracy">The gps accuracy.</param>
        public Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync(GeolocationAccuracy gpsAccuracy)
        {
            return GetCurrentLocationAsync(gpsAccuracy, DEFAULT_TIMEOUT, CancellationToken.None);
        }

        /// <summary>
        /// Gets the current location with the provided gpsAccuracy and cancellation token
        /// </summary>
        public Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync(GeolocationAccuracy gpsAccuracy, CancellationToken cancelToken)
        {
            return GetCurrentLocationAsync(gpsAccuracy, DEFAULT_TIMEOUT, cancelToken);
        }

        /// <summary>
        /// Gets the current location using the give gpsAccuracy and timeout value
        /// </summary>
        /// <param name="gpsAccuracy">The gps accuracy.</param>
        /// <param name="timeout">Timeout as a timespan</param>
        public Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync(GeolocationAccuracy gpsAccuracy, TimeSpan timeout)
        {
            return GetCurrentLocationAsync(gpsAccuracy, timeout, CancellationToken.None);
        }

        /// <summary>
        /// Gets the current location using the give gpsAccuracy and timeout
        /// </summary>
        /// <param name="gpsAccuracy">The gps accuracy.</param>
        /// <param name="timeout">Timeout.</param>
        /// <param name="cancelToken">Cancel token.</param>
        public Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync(GeolocationAccuracy gpsAccuracy, TimeSpan timeout, CancellationToken cancelToken)
        {
            GeolocationRequest request = new GeolocationRequest { DesiredAccuracy = gpsAccuracy, Timeout = timeout };

            var stopwatch = Stopwatch.StartNew();

            return Geolocation.GetLocationAsync(request, cancelToken).ContinueWith((locationTask) =>
            {
                stopwatch.Stop();

                // Reading Result rethrows a faulted or canceled request as an AggregateException,
                // so the returned task faults rather than ending Canceled.
                var result = locationTask.Result;

                if (result != null)
                {
                    // ElapsedMilliseconds is a whole number, so N2 prints 1234 as "1,234.00" in an
                    // en-US culture.
                    logger.LogTrace($"Time taken: {stopwatch.ElapsedMilliseconds:N2} ms|Position: {result.Latitude}, {result.Longitude}|Accuracy: {result.Accuracy} m");
                }
                else
                {
                    logger.LogError($"Time taken: {stopwatch.ElapsedMilliseconds:N2} ms|Failed to retrieve location");
                }

                return result;
            });
        }

        /// <summary>
        /// Polls the location in the background with the default accuracy and default timeout
        /// </summary>
        public Task PollLocationInBackground()
        {
            return PollLocationInBackground(DEFAULT_GPS_ACCURACY, DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// Polls the location in the background with the provided gps accuracy level and default timeout
        /// </summary>
        /// <param name="gpsAccuracy">The GPS Accuracy level</param>
        public Task PollLocationInBackground(GeolocationAccuracy gpsAccuracy)
        {
            return PollLocationInBackground(gpsAccuracy, DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// Polls the location in the background with gps accuracy and timeout
        /// </summary>
        /// <param name="gpsAccuracy">The GPS Accuracy level</param>
        /// <param name="timeout">Timeout</param>
        public Task PollLocationInBackground(GeolocationAccuracy gpsAccuracy, TimeSpan timeout)
        {
            logger.LogTrace($"{nameof(gpsAccuracy)}: {gpsAccuracy}, {nameof(timeout)}: {timeout.TotalMilliseconds:N2} ms");

            // Because the source is reused, two running polls share it and one
            // StopPollingLocationInBackground call cancels both.
            if (gpsPollingCancellationTokenSource == null || gpsPollingCancellationTokenSource.IsCancellationRequested)
                gpsPollingCancellationTokenSource = new CancellationTokenSource();

            // If the source is already cancelled when Task.Run schedules this, the delegate never
            // runs and the task ends Canceled.
            return Task.Run(async () =>
            {
                bool isPollingLocation = true;
                while (isPollingLocation)
                {
                    gpsPollingCancellationTokenSource.Token.ThrowIfCancellationRequested();

                    // A failed request is awaited, so its exception ends the loop and faults the
                    // returned task.
                    await GetCurrentLocationAsync(gpsAccuracy, timeout, gpsPollingCancellationTokenSource.Token);

                    // Cancellation during this one-second wait throws out of the loop.
                    await Task.Delay(1000, gpsPollingCancellationTokenSource.Token);

                    if (gpsPollingCancellationTokenSource.IsCancellationRequested == true)
                    {
                        logger.LogTrace("Stopped polling location");

                        isPollingLocation = false;

                        gpsPollingCancellationTokenSource.Token.ThrowIfCancellationRequested();
                    }
                }
            }, gpsPollingCancellationTokenSource.Token);
        }

        /// <summary>
        /// Stops polling the location in the background.
        /// </summary>
        public void StopPollingLocationInBackground()
        {
            // Does nothing before the first poll. A later poll call creates a fresh source.
            gpsPollingCancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Returns the last known good location from the gps sensor
        /// </summary>
        public Task<global::Xamarin.Essentials.Location> GetLastKnownLocationAsync()
        {
            // Returns the cached fix without starting a new request, and may return null.
            return Geolocation.GetLastKnownLocationAsync();
        }

        #endregion
    }
}
