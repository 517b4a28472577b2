/*
 * Operating system kinds with explicit integer values from 0 to 3.
 */
namespace Lorvavan.Mobile.Models.Api
{
    public enum OsType
    {
        iOS = 0,
        Android = 1,
        Windows = 2,
        Other = 3
    }
}
