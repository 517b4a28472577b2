// Stand-in for AndroidX.Core.Content.ContextCompat (AndroidX Core; kept in the Mono.Android stand-in).
using Android.Content;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>The app's folders on each external storage volume; the stand-in phone has one.</summary>
        public static Java.IO.File[] GetExternalFilesDirs(Context context, string type) =>
            new[] { context.GetExternalFilesDir(type) };
    }
}
