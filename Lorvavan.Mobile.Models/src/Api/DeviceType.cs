/*
 * Device categories with explicit integer values from 0 to 5.
 */
namespace Lorvavan.Mobile.Models.Api
{
    public enum DeviceType
    {
        Phone = 0,
        Tablet = 1,
        Other = 2,
        ZKClock = 3,
        Desktop = 4,
        TV = 5
    }
}
