// Stand-in for Android.App.Activity (the phone is not to be had here).
namespace Android.App
{
    public class Activity
    {
    }
}
