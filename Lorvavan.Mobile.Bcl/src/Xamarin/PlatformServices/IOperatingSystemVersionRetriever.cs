/*
 * Contract returning the operating system version as a single string.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface IOperatingSystemVersionRetriever
    {
        string GetVersion();
    }
}
