/*
 * Reports the app-level theme choice stored in Application.UserAppTheme, which AppThemeSetter
 * writes. Unspecified there means the app follows the operating system's theme, which
 * IsUsingOsTheme checks.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Theme
{
    public class AppThemeRetriever : IAppThemeRetriever
    {
        private readonly Application _application;

        public AppThemeRetriever(Application application)
        {
            _application = application;
        }

        public OSAppTheme GetAppTheme()
        {
            return _application.UserAppTheme;
        }

        public bool IsLightTheme()
        {
            // Each check reads the property afresh, so results reflect the latest SetAppTheme
            // call.
            var theme = GetAppTheme();
            return theme == OSAppTheme.Light;
        }

        public bool IsDarkTheme()
        {
            var theme = GetAppTheme();
            return theme == OSAppTheme.Dark;
        }

        public bool IsUsingOsTheme()
        {
            var theme = GetAppTheme();
            return theme == OSAppTheme.Unspecified;
        }
    }
}
