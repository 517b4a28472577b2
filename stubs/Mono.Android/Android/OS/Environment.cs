// Stand-in for Android.OS.Environment (Mono.Android): the device's storage roots. On the stand-in phone they
// are folders under the folder that holds the device's data, which the system (stubs/AndroidHost) sets at boot.
namespace Android.OS
{
    public static class Environment
    {
        public const string DirectoryDownloads = "Download";

        /// <summary>The device's /data.</summary>
        public static Java.IO.File DataDirectory { get; set; }

        /// <summary>The device's shared storage (/sdcard).</summary>
        public static Java.IO.File ExternalStorageDirectory { get; set; }
    }
}
