/*
 * An empty ContentView subclass; its constructor adds no content or behavior.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public class AdMobView : ContentView
    {
        public AdMobView()
        {

        }
    }
}
