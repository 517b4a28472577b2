/*
 * Writes and removes string values in Xamarin.Essentials SecureStorage. Overloads taking a model
 * first combine it with the key through PreferenceKeyFormatter, so they address the same entries
 * SecurePreferencesReader reads.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.Preferences
{
    public class SecurePreferencesWriter : ISecurePreferencesWriter
    {
        public void ClearAllKeys()
        {
            SecureStorage.RemoveAll();
        }

        public bool ClearKey(
            string key)
        {
            // Returns SecureStorage.Remove's result, true only when an entry was found and
            // removed.
            return SecureStorage.Remove(key);
        }

        public bool ClearKey(
            string model,
            string key)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return ClearKey(keyName);
        }

        public Task SetKeyAsync(
            string key,
            string value)
        {
            // The returned task must be awaited to know whether the write finished or failed.
            return SecureStorage.SetAsync(key, value);
        }

        public Task SetKeyAsync(
            string model,
            string key,
            string value)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return SetKeyAsync(keyName, value);
        }
    }
}
