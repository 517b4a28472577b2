/*
 * Contract for recoloring a NavigationPage bar: background, text, or both in one call, with the
 * same shape as the bottom bar contract.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Styling
{
    public interface INavigationBarColorChanger
    {
        void SetBackgroundColor(NavigationPage navigationPage, Color backgroundColor);
        void SetTextColor(NavigationPage navigationPage, Color textColor);
        void SetColors(NavigationPage navigationPage, Color backgroundColor, Color textColor);
    }
}
