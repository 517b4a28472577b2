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
            // RequestedTheme is what the OS asks for, regardless of any UserAppTheme override set
            // by the app.
            var theme = _application.RequestedTheme;

            return theme;
        }

        public bool IsLightTheme()
        {
            var theme = GetOsTheme();
            var result = theme == OSAppTheme.Light;

            return result;
        }

        public bool IsDarkTheme()
        {
            var theme = GetOsTheme();
            var result = theme == OSAppTheme.Dark;

            return result;
        }

        /// <summary>
        /// Unspecified here means the platform reports no system theme preference.
        /// </summary>
        public bool IsUnspecifiedTheme()
        {
            var theme = GetOsTheme();
            var result = theme == OSAppTheme.Unspecified;

            return result;
        }
    }
}
