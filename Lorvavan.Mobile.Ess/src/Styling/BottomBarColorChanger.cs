/*
 * Recolours a bottom bar: the background on the element itself and the text on its Button
 * children. Each method ignores a null bar.
 */
using System.Linq;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Styling
{
    public class BottomBarColorChanger : IBottomBarColorChanger
    {
        public void SetBackgroundColor(VisualElement bottomBar, Color backgroundColor)
        {
            if (bottomBar == null)
            {
                return;
            }

            bottomBar.BackgroundColor = backgroundColor;
        }

        public void SetTextColor(VisualElement bottomBar, Color textColor)
        {
            if (bottomBar == null)
            {
                return;
            }

            // Expects the bar to be a Grid. Only direct Button children are recoloured, so buttons
            // nested in inner layouts keep their colour.
            var buttons = (bottomBar as Grid).Children
                            .OfType<Button>();

            foreach (var b in buttons)
            {
                b.TextColor = textColor;
            }
        }

        public void SetColors(VisualElement bottomBar, Color backgroundColor, Color textColor)
        {
            SetBackgroundColor(bottomBar, backgroundColor);
            SetTextColor(bottomBar, textColor);
        }
    }
}
