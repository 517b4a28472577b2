/*
 * A Button subclass with no members of its own.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls {

    public class RoundedButton : Button { }
}
