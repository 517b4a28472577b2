/*
 * Contract reading the app's Xamarin.Forms OSAppTheme, plus light, dark and OS-follow checks.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Theme
{
    public interface IAppThemeRetriever
    {
        OSAppTheme GetAppTheme();
        bool IsLightTheme();
        bool IsDarkTheme();
        bool IsUsingOsTheme();
    }
}
