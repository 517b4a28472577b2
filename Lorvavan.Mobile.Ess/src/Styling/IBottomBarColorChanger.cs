/*
 * Contract for recoloring a tab bar, passed as any VisualElement, setting its background, its
 * text, or both at once.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Styling
{
    public interface IBottomBarColorChanger
    {
        void SetBackgroundColor(VisualElement tabBar, Color backgroundColor);
        void SetTextColor(VisualElement tabBar, Color textColor);
        void SetColors(VisualElement tabBar, Color backgroundColor, Color textColor);
    }
}
