// Stand-in for Xamarin.Essentials: Preferences and SecureStorage, kept in files in the stand-in phone's folder.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        const string DefaultName = "preferences";

        /// <summary>
        /// Each sharedName gets its own JSON file in the DeviceStandIn folder, and a null or empty
        /// name gives the plain preferences file. Essentials keeps these values in Android
        /// SharedPreferences instead.
        /// </summary>
        static string File(string sharedName) => string.IsNullOrEmpty(sharedName) ? DefaultName : DefaultName + "." + sharedName;

        public static bool ContainsKey(string key) => ContainsKey(key, null);
        public static bool ContainsKey(string key, string sharedName) => DeviceStandIn.Load(File(sharedName)).ContainsKey(key);

        public static void Remove(string key) => Remove(key, null);
        public static void Remove(string key, string sharedName) => DeviceStandIn.Change(File(sharedName), v => v.Remove(key));

        public static void Clear() => Clear(null);
        public static void Clear(string sharedName) => DeviceStandIn.Change(File(sharedName), v => v.Clear());

        static T Get<T>(string key, T defaultValue, string sharedName, Func<string, T> parse) =>
            DeviceStandIn.Load(File(sharedName)).TryGetValue(key, out var text) ? parse(text) : defaultValue;

        static void Store(string key, string text, string sharedName) =>
            DeviceStandIn.Change(File(sharedName), v => { if (text == null) v.Remove(key); else v[key] = text; });

        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        public static string Get(string key, string defaultValue) => Get(key, defaultValue, null);
        public static string Get(string key, string defaultValue, string sharedName) => Get(key, defaultValue, sharedName, s => s);
        public static bool Get(string key, bool defaultValue) => Get(key, defaultValue, null);
        public static bool Get(string key, bool defaultValue, string sharedName) => Get(key, defaultValue, sharedName, bool.Parse);
        public static int Get(string key, int defaultValue) => Get(key, defaultValue, null);
        public static int Get(string key, int defaultValue, string sharedName) => Get(key, defaultValue, sharedName, s => int.Parse(s, inv));
        public static long Get(string key, long defaultValue) => Get(key, defaultValue, null);
        public static long Get(string key, long defaultValue, string sharedName) => Get(key, defaultValue, sharedName, s => long.Parse(s, inv));
        public static double Get(string key, double defaultValue) => Get(key, defaultValue, null);
        public static double Get(string key, double defaultValue, string sharedName) => Get(key, defaultValue, sharedName, s => double.Parse(s, inv));
        public static float Get(string key, float defaultValue) => Get(key, defaultValue, null);
        public static float Get(string key, float defaultValue, string sharedName) => Get(key, defaultValue, sharedName, s => float.Parse(s, inv));
        public static DateTime Get(string key, DateTime defaultValue) => Get(key, defaultValue, null);
        public static DateTime Get(string key, DateTime defaultValue, string sharedName) => Get(key, defaultValue, sharedName, s => DateTime.FromBinary(long.Parse(s, inv)));

        public static void Set(string key, string value) => Set(key, value, null);
        public static void Set(string key, string value, string sharedName) => Store(key, value, sharedName);
        public static void Set(string key, bool value) => Set(key, value, null);
        public static void Set(string key, bool value, string sharedName) => Store(key, value.ToString(), sharedName);
        public static void Set(string key, int value) => Set(key, value, null);
        public static void Set(string key, int value, string sharedName) => Store(key, value.ToString(inv), sharedName);
        public static void Set(string key, long value) => Set(key, value, null);
        public static void Set(string key, long value, string sharedName) => Store(key, value.ToString(inv), sharedName);
        public static void Set(string key, double value) => Set(key, value, null);
        public static void Set(string key, double value, string sharedName) => Store(key, value.ToString("R", inv), sharedName);
        public static void Set(string key, float value) => Set(key, value, null);
        public static void Set(string key, float value, string sharedName) => Store(key, value.ToString("R", inv), sharedName);
        public static void Set(string key, DateTime value) => Set(key, value, null);
        public static void Set(string key, DateTime value, string sharedName) => Store(key, value.ToBinary().ToString(inv), sharedName);
    }

    /// <summary>
    /// Values are written as plain JSON text in the phone's folder with no encryption, while
    /// Essentials encrypts them with a key from the Android Keystore.
    /// </summary>
    public static class SecureStorage
    {
        const string Name = "securestorage";

        /// <summary>Null for a missing key.</summary>
        public static Task<string> GetAsync(string key) =>
            Task.FromResult(DeviceStandIn.Load(Name).TryGetValue(key, out var value) ? value : null);

        public static Task SetAsync(string key, string value)
        {
            // Only a null value is rejected and the key is not checked, whereas Essentials throws
            // ArgumentNullException for a null or blank key.
            if (value == null) throw new ArgumentNullException(nameof(value));
            DeviceStandIn.Change(Name, v => v[key] = value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            var removed = false;
            DeviceStandIn.Change(Name, v => removed = v.Remove(key));
            return removed;
        }

        public static void RemoveAll() => DeviceStandIn.Change(Name, v => v.Clear());
    }
}
