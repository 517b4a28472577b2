using Android.App;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Lorvavan.Mobile.Bcl.Android.PlatformServices
{
    /// <summary>
    /// Colours the status bar of the current activity's window.
    /// </summary>
    public class AndroidStatusBarColorChanger : IStatusBarColorChanger
    {
        public void SetColor(Color color)
        {
            Activity activity = CrossCurrentActivity.Current.Activity;
            activity?.Window.SetStatusBarColor(color.ToAndroid());
        }
    }
}
