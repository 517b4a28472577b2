// Stand-in for Android.OS.Build (Mono.Android): the stand-in phone's build facts. It is a phone (Android 13,
// API 33), not an emulator: none of its names carry "generic", "emulator" or "sdk".
namespace Android.OS
{
    public static class Build
    {
        public static string Brand => "standin";
        public static string Manufacturer => "StandIn";
        public static string Model => "StandIn Phone";
        public static string Product => "standin_phone";
        public static string Device => "standin_phone";
        public static string Hardware => "standin";
        public static string Fingerprint => "standin/standin_phone/standin_phone:13/TQ3A.230901.001/1:user/release-keys";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
            public static string Release => "13";
        }
    }

    public enum BuildVersionCodes
    {
        O = 26,
        Tiramisu = 33,
    }
}
