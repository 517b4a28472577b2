/*
 * Contract setting the status bar from a Xamarin.Forms Color value.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface IStatusBarColorChanger
    {
        void SetColor(Color color);
    }
}
