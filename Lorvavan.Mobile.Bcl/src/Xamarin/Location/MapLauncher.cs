/*
 * Opens the device's map app through Xamarin.Essentials Map.OpenAsync, either at a street address
 * packed into a Placemark or at a latitude and longitude pair wrapped in a Location.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;
using Placemark = Xamarin.Essentials.Placemark;

namespace Lorvavan.Mobile.Bcl.Xamarin.Location
{
    public class MapLauncher : IMapLauncher
    {
        public async Task OpenMapAsync(string addressLine1, string city, string state, string zip)
        {
            // City goes to Locality and state to AdminArea, the Placemark fields that hold those
            // address parts.
            Placemark p = new Placemark
            {
                Thoroughfare = addressLine1,
                Locality = city,
                AdminArea = state,
                PostalCode = zip
            };

            await Map.OpenAsync(p);
        }

        public async Task OpenMapAsync(double latitude, double longitude)
        {
            var location = new global::Xamarin.Essentials.Location
            {
                Latitude = latitude,
                Longitude = longitude
            };

            await Map.OpenAsync(location);
        }
    }
}
