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
            // UserAppTheme is the app's own override, not the system setting; Unspecified means
            // the app follows the OS theme.
            var theme = _application.UserAppTheme;

            return theme;
        }

        public bool IsLightTheme()
        {
            var theme = GetAppTheme();
            var result = theme == OSAppTheme.Light;

            return result;
        }

        public bool IsDarkTheme()
        {
            var theme = GetAppTheme();
            var result = theme == OSAppTheme.Dark;

            return result;
        }

        /// <summary>
        /// True when no override is set, so the appearance comes from the OS.
        /// </summary>
        public bool IsUsingOsTheme()
        {
            var theme = GetAppTheme();
            var result = theme == OSAppTheme.Unspecified;

            return result;
        }
    }
}
