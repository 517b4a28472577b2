/*
 * A Button subclass whose constructor adds no behavior of its own.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public class CircleButton : Button
    {
        public CircleButton()
        {

        }
    }
}
