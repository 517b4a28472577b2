/*
 * App editions, with NotSpecified as the zero, default value.
 */
namespace Lorvavan.Mobile.Models.Mobile
{
    public enum AppEdition
    {
        NotSpecified = 0,
        ESS = 1,
        Kiosk = 2
    }
}
