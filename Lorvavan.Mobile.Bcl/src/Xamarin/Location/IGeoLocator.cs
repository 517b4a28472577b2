/*
 * Contract for location work built on Xamarin.Essentials types: a capability check returning
 * LocationCapabilityStatus, one-shot current-location queries, background polling with a stop
 * call, and a last-known-location query. The current-location overloads combine
 * GeolocationAccuracy, a TimeSpan timeout and a CancellationToken, and the values used for omitted
 * arguments are left to the implementation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.Location
{
    public interface IGeoLocator
    {
        Task<LocationCapabilityStatus> CheckLocationCapabilitiesAsync();
        /// <summary>
        /// Written with global:: because inside this namespace the name Xamarin binds to
        /// Lorvavan.Mobile.Bcl.Xamarin and Location to this namespace, so neither would reach the
        /// Xamarin.Essentials type.
        /// </summary>
        Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync();
        Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync(CancellationToken cancelToken);
        Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync(GeolocationAccuracy gpsAccuracy);
        Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync(GeolocationAccuracy gpsAccuracy, CancellationToken cancelToken);
        Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync(GeolocationAccuracy gpsAccuracy, TimeSpan timeout);
        Task<global::Xamarin.Essentials.Location> GetCurrentLocationAsync(GeolocationAccuracy gpsAccuracy, TimeSpan timeout, CancellationToken cancelToken);
        Task PollLocationInBackground();
        Task PollLocationInBackground(GeolocationAccuracy gpsAccuracy);
        Task PollLocationInBackground(GeolocationAccuracy gpsAccuracy, TimeSpan timeout);
        void StopPollingLocationInBackground();
        Task<global::Xamarin.Essentials.Location> GetLastKnownLocationAsync();
    }
}
