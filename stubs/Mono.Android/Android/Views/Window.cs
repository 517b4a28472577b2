// Stand-in for Android.Views.Window and View (Mono.Android): an activity's window, its status bar colour
// and the focused view.
using Android.OS;

namespace Android.Views
{
    public class Window
    {
        public Android.Graphics.Color StatusBarColor { get; private set; }

        public View DecorView { get; } = new View();

        /// <summary>The view that has focus, or null.</summary>
        public View CurrentFocus { get; set; }

        public void SetStatusBarColor(Android.Graphics.Color color) => StatusBarColor = color;
    }

    public class View
    {
        public IBinder WindowToken { get; } = new Binder();
    }
}
