/*
 * Contract reading the operating system's OSAppTheme, including an unspecified-theme check.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Theme
{
    public interface IOsThemeRetriever
    {
        OSAppTheme GetOsTheme();
        bool IsLightTheme();
        bool IsDarkTheme();
        bool IsUnspecifiedTheme();
    }
}
