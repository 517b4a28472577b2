// Stand-in for Xamarin.Essentials: the stand-in phone's settings, set by the host program and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The stand-in phone: where its data is kept and what its sensors, network and screen report.
    /// </summary>
    public static class DeviceStandIn
    {
        static readonly object gate = new object();

        static string folder = Path.Combine(Path.GetTempPath(), "lorvavan-standin-device");

        /// <summary>
        /// Folder of the phone's data (preferences, secure storage, the permissions granted to the app). Set, the
        /// permissions granted on that install come back, as they last for an install on Android.
        /// </summary>
        public static string Folder
        {
            get => folder;
            set
            {
                folder = value;
                lock (GrantedPermissions)
                {
                    GrantedPermissions.Clear();
                    GrantedPermissions.UnionWith(Load(GrantedPermissionsFile).Keys);
                }
            }
        }

        internal const string GrantedPermissionsFile = "granted_permissions";

        /// <summary>Where the GPS puts the phone; null means location is switched off.</summary>
        public static Location Position { get; set; } = new Location(45.5019, -73.5674) { Accuracy = 5 };

        /// <summary>Permissions granted to the app, by the names of the Permissions classes (e.g. "Camera").</summary>
        public static HashSet<string> GrantedPermissions { get; } = new HashSet<string>();

        /// <summary>Permissions the user refuses when the app asks for them (the system dialog's "Deny").</summary>
        public static HashSet<string> RefusedPermissions { get; } = new HashSet<string>();

        /// <summary>Told the name of each permission the user grants (the system remounts shared storage for it).</summary>
        public static Action<string> PermissionGranted { get; set; }

        /// <summary>The phone's language and region; the system sets the app's culture to it at boot.</summary>
        public static string Locale { get; set; } = "en-US";

        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;

        public static bool HasAccelerometer { get; set; } = true;

        public static DisplayInfo Display { get; set; } = new DisplayInfo(1080, 2340, 2.75);

        /// <summary>Returns the screen as image bytes (the host phone: its printed text); null means the phone cannot take screenshots.</summary>
        public static Func<byte[]> CaptureScreen { get; set; }

        public static string AppName { get; set; } = "Lorvavan ESS";
        public static string PackageName { get; set; } = "com.lorvavan.mobile.ess";
        public static string AppVersion { get; set; } = "1.0.0";
        public static string AppBuild { get; set; } = "1";

        public static string Manufacturer { get; set; } = "Stand-in";
        public static string Model { get; set; } = "Stand-in phone";
        public static string OsVersion { get; set; } = "13";

        /// <summary>What the app asked the phone to open or send, in order (maps, e-mails, settings).</summary>
        public static List<string> Requests { get; } = new List<string>();
        public static List<EmailMessage> SentEmails { get; } = new List<EmailMessage>();

        /// <summary>A new app process starts: nothing listens to the sensors yet.</summary>
        public static void NewProcess() => Accelerometer.Reset();

        /// <summary>The user shakes the phone. True when the app was listening.</summary>
        public static bool Shake() => Accelerometer.RaiseShake();

        internal static void Record(string request)
        {
            lock (gate) Requests.Add(request);
            Console.WriteLine($"[device] {request}");
        }

        internal static Dictionary<string, string> Load(string name)
        {
            lock (gate)
            {
                var path = Path.Combine(Folder, name + ".json");
                return File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
            }
        }

        internal static void Change(string name, Action<Dictionary<string, string>> change)
        {
            lock (gate)
            {
                var values = Load(name);
                change(values);
                Directory.CreateDirectory(Folder);
                File.WriteAllText(Path.Combine(Folder, name + ".json"), JsonSerializer.Serialize(values));
            }
        }
    }
}
