// Stand-in for Android.Views.InputMethods.InputMethodManager (Mono.Android): the soft keyboard, shown for a
// window and hidden from it.
using Android.OS;
using Android.Views;

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    public class InputMethodManager
    {
        IBinder shownFor;

        /// <summary>True while the soft keyboard is shown.</summary>
        public bool IsAcceptingText => shownFor != null;

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            shownFor = view.WindowToken;
            return true;
        }

        /// <summary>Hides the keyboard if it is shown for the window of the token; true when it was.</summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null || shownFor != windowToken) return false;
            shownFor = null;
            return true;
        }
    }
}
