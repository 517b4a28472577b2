/*
 * Hides the soft keyboard of the activity that the CurrentActivity plugin reports, and does
 * nothing while no activity is tracked.
 */
using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Plugin.CurrentActivity;

namespace Lorvavan.Mobile.Bcl.Android.PlatformServices
{
    /// <summary>
    /// Hides the soft keyboard from the current activity's window.
    /// </summary>
    public class AndroidKeyboardDismisser : IKeyboardDismisser
    {
        public void DismissKeyboard()
        {
            Activity activity = CrossCurrentActivity.Current.Activity;
            if (activity == null)
                return;

            var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            // Any view in the window carries the window's token. The decor view is used when
            // nothing has focus, so there is always a token to pass.
            var view = activity.CurrentFocus ?? activity.Window.DecorView;
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }
    }
}
