/*
 * Applies one of two colour schemes, admin or user, to the app's navigation bar, bottom bar and
 * status bar. Each method asks the OS theme retriever whether dark mode is on and picks the
 * matching light or dark colours from the shared theme Colors instance. It then fetches the
 * current navigation page and bottom bar and passes them to the dedicated colour changers. The two
 * methods differ only in which colour set they read; their steps run in the same order.
 */
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Bcl.Xamarin.Theme;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Ess.Theme;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Styling
{
	public class EssBarColorChanger : IEssBarColorChanger
    {
        private readonly INavigationPageRetriever navigationPageRetriever;
        private readonly IBottomBarRetriever bottomBarRetriever;
        private readonly INavigationBarColorChanger navigationBarColorChanger;
        private readonly IBottomBarColorChanger bottomBarColorChanger;
        private readonly IStatusBarColorChanger statusBarColorChanger;
        private readonly IOsThemeRetriever osThemeRetriever;

        public EssBarColorChanger(INavigationPageRetriever npr,
            IBottomBarRetriever bbr,
            INavigationBarColorChanger nbcc,
            IBottomBarColorChanger bbcc,
            IStatusBarColorChanger sbcc,
            IOsThemeRetriever otr)
        {
            this.navigationPageRetriever = npr;
            this.bottomBarRetriever = bbr;
            this.navigationBarColorChanger = nbcc;
            this.bottomBarColorChanger = bbcc;
            this.statusBarColorChanger = sbcc;
            this.osThemeRetriever = otr;
        }
        

        /// <summary>
        /// Admin scheme: the admin colour fills the navigation and bottom bars, the admin accent
        /// colour is used for their text, and the darker admin colour goes to the status bar.
        /// </summary>
        public void SetAdminColors()
        {
            // The theme is read on every call, so a change of OS theme takes effect the next time
            // either method runs.
            var isDarkMode = this.osThemeRetriever.IsDarkTheme();

            Color adminBackgroundColor;
            Color adminPrimaryColor;
            Color adminPrimaryTextColor;

            if (isDarkMode)
            {
                adminBackgroundColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.AdminDarkColor_Dark;
                adminPrimaryColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.AdminColor_Dark;
                adminPrimaryTextColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.AdminAccentColor_Dark;
            }
            else
            {
                adminBackgroundColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.AdminDarkColor_Light;
                adminPrimaryColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.AdminColor_Light;
                adminPrimaryTextColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.AdminAccentColor_Light;
            }

            
            // The retrieved page or bar may be null; the NavigationBarColorChanger and
            // BottomBarColorChanger implementations skip a null target, so the status bar is still
            // coloured.
            var navigationPage = navigationPageRetriever.GetNavigationPage();
            this.navigationBarColorChanger.SetColors(navigationPage, adminPrimaryColor, adminPrimaryTextColor);

            var bottomBar = bottomBarRetriever.GetBottomBar();
            this.bottomBarColorChanger.SetColors(bottomBar, adminPrimaryColor, adminPrimaryTextColor);

            
            this.statusBarColorChanger.SetColor(adminBackgroundColor);
        }

        /// <summary>
        /// User scheme: the primary colour fills both bars with the primary text colour on them,
        /// and the darker primary colour goes to the status bar.
        /// </summary>
        public void SetUserColors()
        {
            var isDarkMode = this.osThemeRetriever.IsDarkTheme();

            Color userBackgroundColor;
            Color userPrimaryColor;
            Color userPrimaryTextColor;

            if (isDarkMode)
            {
                userBackgroundColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.PrimaryDarkColor_Dark;
                userPrimaryColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.PrimaryColor_Dark;
                userPrimaryTextColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.PrimaryTextColor_Dark;
            }
            else
            {
                userBackgroundColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.PrimaryDarkColor_Light;
                userPrimaryColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.PrimaryColor_Light;
                userPrimaryTextColor = Lorvavan.Mobile.Ess.Theme.Colors.Instance.PrimaryTextColor_Light;
            }

            var navigationPage = navigationPageRetriever.GetNavigationPage();
            this.navigationBarColorChanger.SetColors(navigationPage, userPrimaryColor, userPrimaryTextColor);

            var bottomBar = bottomBarRetriever.GetBottomBar();
            this.bottomBarColorChanger.SetColors(bottomBar, userPrimaryColor, userPrimaryTextColor);
           

            this.statusBarColorChanger.SetColor(userBackgroundColor);
        }
    }
}
