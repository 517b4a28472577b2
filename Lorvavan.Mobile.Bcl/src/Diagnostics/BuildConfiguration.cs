/*
 * Lists the build configurations an app can be detected as. Unknown has the value 0, so it is what
 * an unset field of this type holds.
 */
namespace Lorvavan.Mobile.Bcl.Diagnostics
{
    public enum BuildConfiguration
    {
        Unknown,
        UiTest,
        Debug,
        Alpha,
        Beta,
        Hotfix,
        Production
    }
}
