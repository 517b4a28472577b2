/*
 * Location capability outcomes; Unknown, listed first, is zero and so the default value.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Location
{
    public enum LocationCapabilityStatus
    {
        Unknown,
        GpsDisabled,
        NoGpsAntenna,
        PermissionDenied,
        FullySupported
    }
}
