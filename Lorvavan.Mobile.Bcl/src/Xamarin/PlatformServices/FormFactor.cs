/*
 * Device form factors; None is listed last, so Phone, not None, is zero and the default.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public enum FormFactor
    {
        Phone,
        Tablet,
        None
    }
}
