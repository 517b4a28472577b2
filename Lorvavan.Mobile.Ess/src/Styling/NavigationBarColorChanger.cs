/*
 * Colours a NavigationPage's bar and its current page. SetColors applies the background, then the
 * text, and every method ignores a null page.
 */
using Lorvavan.Mobile.Ess.Controls;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Styling
{
    public class NavigationBarColorChanger : INavigationBarColorChanger
    {
        public void SetBackgroundColor(NavigationPage navigationPage, Color backgroundColor)
        {
            if (navigationPage == null)
            {
                return;
            }


            navigationPage.BarBackgroundColor = backgroundColor;
            // The current page gets the same colour as the bar, so the bar and the page content
            // behind it match.
            navigationPage.CurrentPage.BackgroundColor = backgroundColor;
        }

        public void SetTextColor(NavigationPage navigationPage, Color textColor)
        {
            if (navigationPage == null)
            {
                return;
            }

            navigationPage.BarTextColor = textColor;
            // Only a title view of type CustomNavigationTitleView has its own text colour set; a
            // missing title view or any other kind of view keeps its colour.
            var contentView = NavigationPage.GetTitleView(navigationPage.CurrentPage) as ContentView;
            if (contentView == null)
            {
                return;
            }

            var customView = contentView as CustomNavigationTitleView;
            if (customView != null)
            {
                customView.TextColor = textColor;
            }
        }

        public void SetColors(NavigationPage navigationPage, Color backgroundColor, Color textColor)
        {
            SetBackgroundColor(navigationPage, backgroundColor);
            SetTextColor(navigationPage, textColor);
        }
    }
}
