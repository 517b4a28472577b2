// Stand-in for Xamarin.Essentials: Geolocation (the stand-in phone's position) and Map.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Location
    {
        public Location() { }
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Timestamp = DateTimeOffset.UtcNow;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Accuracy { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }

    public class Placemark
    {
        public string Thoroughfare { get; set; }
        public string Locality { get; set; }
        public string AdminArea { get; set; }
        public string PostalCode { get; set; }
    }

    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class GeolocationRequest
    {
        public GeolocationAccuracy DesiredAccuracy { get; set; }
        public TimeSpan Timeout { get; set; }
    }

    public static class Geolocation
    {
        static Location Fix()
        {
            if (!DeviceStandIn.GrantedPermissions.Contains(nameof(Permissions.LocationWhenInUse))
                && !DeviceStandIn.GrantedPermissions.Contains(nameof(Permissions.LocationAlways)))
                throw new PermissionException("LocationWhenInUse permission was not granted: Denied");

            var position = DeviceStandIn.Position;
            return position == null
                ? null
                : new Location(position.Latitude, position.Longitude) { Accuracy = position.Accuracy };
        }

        /// <summary>
        /// The request's accuracy and timeout are ignored. The fix is DeviceStandIn.Position,
        /// returned at once with a fresh timestamp.
        /// </summary>
        public static async Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            await Task.Yield();
            cancelToken.ThrowIfCancellationRequested();
            return Fix() ?? throw new FeatureNotEnabledException("Location services are not enabled on device.");
        }

        /// <summary>The cached fix; null when location is switched off.</summary>
        public static async Task<Location> GetLastKnownLocationAsync()
        {
            await Task.Yield();
            return Fix();
        }
    }

    public static class Map
    {
        /// <summary>
        /// Both overloads record the place in DeviceStandIn.Requests instead of starting a maps app
        /// as Essentials does.
        /// </summary>
        public static Task OpenAsync(Placemark placemark)
        {
            DeviceStandIn.Record($"map opened at {placemark.Thoroughfare}, {placemark.Locality}, {placemark.AdminArea} {placemark.PostalCode}");
            return Task.CompletedTask;
        }

        public static Task OpenAsync(Location location)
        {
            DeviceStandIn.Record($"map opened at {location.Latitude}, {location.Longitude}");
            return Task.CompletedTask;
        }
    }
}
