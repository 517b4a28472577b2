/*
 * A Frame subclass with no members of its own; RoundedBorderFrame derives from it.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls {

    public class RoundedFrame : Frame { }
}
