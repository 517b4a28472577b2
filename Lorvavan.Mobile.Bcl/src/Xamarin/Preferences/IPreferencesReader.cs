/*
 * Contract for typed preference reads from an unshared store and from named shared stores. Every
 * operation comes as a model-less overload and a model-scoped overload. In each signature the
 * optional model string comes first and sharedName last, with the key and any fallback value
 * between them.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Preferences
{
    public interface IPreferencesReader
    {
        bool ContainsKey(string key);
        bool ContainsKey(string model, string key);

        bool ContainsSharedKey(string key, string sharedName);
        bool ContainsSharedKey(string model, string key, string sharedName);

        T GetKey<T>(string key);
        T GetKey<T>(string model, string key);

        T GetSharedKey<T>(string key, string sharedName);
        T GetSharedKey<T>(string model, string key, string sharedName);

        T GetKeyValueOrDefault<T>(string key);
        T GetKeyValueOrDefault<T>(string model, string key);

        T GetSharedKeyValueOrDefault<T>(string key, string sharedName);
        T GetSharedKeyValueOrDefault<T>(string model, string key, string sharedName);

        /// <summary>
        /// Only this pair takes a caller-supplied T, which also lets the compiler infer T from that
        /// argument; the other reads need T written explicitly.
        /// </summary>
        T GetKeyValueOrFallback<T>(string key, T fallbackValue);
        T GetKeyValueOrFallback<T>(string model, string key, T fallbackValue);

        T GetSharedKeyValueOrFallback<T>(string key, T fallbackValue, string sharedName);
        T GetSharedKeyValueOrFallback<T>(string model, string key, T fallbackValue, string sharedName);
    }
}
