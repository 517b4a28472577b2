/*
 * Contract returning the Platform and FormFactor enums, whose first members are their defaults.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface IPlatformRetriever
    {
        Platform GetPlatform();
        FormFactor GetFormFactor();
    }
}
