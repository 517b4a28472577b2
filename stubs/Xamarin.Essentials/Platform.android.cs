// Stand-in for Xamarin.Essentials' Android-only Platform class (the phone is not to be had here): the app hands
// Essentials its activity and the system's answers to permission requests.
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>The activity handed to Init (the one Essentials shows system UI on).</summary>
        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;

        /// <summary>
        /// The system's answer to a permission request. On the stand-in phone Permissions.RequestAsync is answered
        /// when it is made (DeviceStandIn.GrantedPermissions), so no request is left waiting for this.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
