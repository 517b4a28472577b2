/*
 * Contract for writing, removing and clearing preferences, laid out like the reader: an unshared
 * store and named shared stores. Each key is optionally preceded by a model string, and sharedName
 * always comes last.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Preferences
{
    public interface IPreferencesWriter
    {
        void Clear();
        void ClearShared(string sharedName);

        void RemoveKey(string key);
        void RemoveKey(string model, string key);

        void RemoveSharedKey(string key, string sharedName);
        void RemoveSharedkey(string model, string key, string sharedName);

        void RemoveKeyIfExists(string key);
        void RemoveKeyIfExists(string model, string key);

        void RemoveSharedKeyIfExists(string key, string sharedName);
        void RemoveSharedKeyIfExists(string model, string key, string sharedName);

        /// <summary>
        /// T is inferred from value, so SetKey("k", 5) is called with T as int; cast the argument
        /// to choose another type.
        /// </summary>
        void SetKey<T>(string key, T value);
        void SetKey<T>(string model, string key, T value);

        void SetSharedKey<T>(string key, T value, string sharedName);
        void SetSharedKey<T>(string model, string key, T value, string sharedName);
    }
}
