/*
 * Contract for opening a map from four address strings or from a latitude-longitude pair.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Bcl.Xamarin.Location
{
    public interface IMapLauncher
    {
        Task OpenMapAsync(string addressLine1, string city, string state, string zip);
        Task OpenMapAsync(double latitude, double longitude);
    }
}
