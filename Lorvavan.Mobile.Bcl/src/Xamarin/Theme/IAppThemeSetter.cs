/*
 * Contract setting an OSAppTheme directly or through light, dark and OS shortcuts.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Theme
{
    public interface IAppThemeSetter
    {
        void SetAppTheme(OSAppTheme theme);
        void UseLightTheme();
        void UseDarkTheme();
        void UseOsTheme();
    }
}
