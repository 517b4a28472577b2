/*
 * Device facts as plain strings, including the platform, unlike the Platform enum returned by
 * IPlatformRetriever.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface IMobileDeviceInfoRetriever
    {
        string GetManufacturer();
        string GetModel();
        string GetOperatingSystemVersion();
        string GetPlatform();
    }
}
