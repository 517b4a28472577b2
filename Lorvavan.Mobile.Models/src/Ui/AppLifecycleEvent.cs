/*
 * App lifecycle moments numbered implicitly from 0, with NotSpecified as the default.
 */
namespace Lorvavan.Mobile.Models.Ui
{
    public enum AppLifecycleEvent
    {
        NotSpecified,
        Startup,
        Resume,
        Sleep,
        SignOut,
    }
}
