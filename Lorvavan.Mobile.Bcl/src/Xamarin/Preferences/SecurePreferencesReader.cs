/*
 * Reads string values from Xamarin.Essentials SecureStorage; the model-taking overloads build a
 * dotted key name through PreferenceKeyFormatter before the lookup.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.Preferences
{
    public class SecurePreferencesReader : ISecurePreferencesReader
    {
        public async Task<bool> ContainsKeyAsync(
            string key)
        {
            // SecureStorage.GetAsync returns null for a missing key, so presence is judged by
            // reading the whole value; a stored empty string still counts as present.
            var value = await GetKeyAsync(key);
            return value != null;
        }

        public Task<bool> ContainsKeyAsync(
            string model,
            string key)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return ContainsKeyAsync(keyName);
        }

        public Task<string> GetKeyAsync(
            string key)
        {
            return SecureStorage.GetAsync(key);
        }

        public Task<string> GetKeyAsync(
            string model,
            string key)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return GetKeyAsync(keyName);
        }
    }
}
