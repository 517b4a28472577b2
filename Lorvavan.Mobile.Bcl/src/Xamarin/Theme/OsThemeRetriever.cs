/*
 * Reports Application.RequestedTheme, the theme Xamarin.Forms resolves for the app, as opposed to
 * the UserAppTheme override read by AppThemeRetriever.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Theme
{
    public class OsThemeRetriever : IOsThemeRetriever
    {
        private readonly Application _application;

        public OsThemeRetriever(Application application)
        {
            _application = application;
        }

        public OSAppTheme GetOsTheme()
        {
            return _application.RequestedTheme;
        }

        public bool IsLightTheme()
        {
            var theme = GetOsTheme();
            return theme == OSAppTheme.Light;
        }

        public bool IsDarkTheme()
        {
            var theme = GetOsTheme();
            return theme == OSAppTheme.Dark;
        }

        public bool IsUnspecifiedTheme()
        {
            var theme = GetOsTheme();
            // Unspecified here means neither a light nor a dark value was reported, unlike
            // AppThemeRetriever, where Unspecified means following the OS.
            return theme == OSAppTheme.Unspecified;
        }
    }
}
