/*
 * Sets the app-level theme override through Application.UserAppTheme. UseOsTheme sets Unspecified,
 * which removes the override so the operating system's theme applies, and AppThemeRetriever reads
 * the value back.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Theme
{
    public class AppThemeSetter : IAppThemeSetter
    {
        private readonly Application _application;

        public AppThemeSetter(Application application)
        {
            _application = application;
        }

        public void SetAppTheme(OSAppTheme theme)
        {
            _application.UserAppTheme = theme;
        }

        public void UseLightTheme()
        {
            SetAppTheme(OSAppTheme.Light);
        }

        public void UseDarkTheme()
        {
            SetAppTheme(OSAppTheme.Dark);
        }

        public void UseOsTheme()
        {
            SetAppTheme(OSAppTheme.Unspecified);
        }
    }
}
