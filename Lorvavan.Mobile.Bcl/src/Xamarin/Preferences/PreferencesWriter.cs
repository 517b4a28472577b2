/*
 * Changes plain preference values through PreferencesWrapper, either in the default store or in a
 * shared container named by sharedName. Model-taking overloads build a dotted key name with
 * PreferenceKeyFormatter and forward to the single-key overload, matching the names
 * PreferencesReader builds. RemoveKey and RemoveSharedKey check for the key first and throw
 * KeyNotFoundException when it is missing. The IfExists variants call Remove directly without a
 * check.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.Xamarin.Preferences
{
    public class PreferencesWriter : IPreferencesWriter
    {
        public void Clear()
        {
            PreferencesWrapper.Clear();
        }

        public void ClearShared(
            string sharedName)
        {
            PreferencesWrapper.Clear(sharedName);
        }

        public void RemoveKey(
            string key)
        {
            // The check makes removing an absent key an error; RemoveKeyIfExists is the variant
            // for when absence is acceptable.
            if (!PreferencesWrapper.ContainsKey(key))
                throw new KeyNotFoundException($"The specified key ({key}) was not found");

            PreferencesWrapper.Remove(key);
        }

        public void RemoveKey(
            string model,
            string key)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            RemoveKey(keyName);
        }

        public void RemoveSharedKey(
            string key,
            string sharedName)
        {
            // Both the key and the container name appear in the exception message.
            if (!PreferencesWrapper.ContainsKey(key, sharedName))
                throw new KeyNotFoundException($"The specified key ({key}) was not found within the shared container ({sharedName})");

            PreferencesWrapper.Remove(key, sharedName);
        }

        public void RemoveSharedkey(
            string model,
            string key,
            string sharedName)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            RemoveSharedKey(keyName, sharedName);
        }

        public void RemoveKeyIfExists(
            string key)
        {
            // Calls Remove without a ContainsKey check, so a missing key raises no
            // KeyNotFoundException here.
            PreferencesWrapper.Remove(key);
        }

        public void RemoveKeyIfExists(
            string model,
            string key)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            RemoveKeyIfExists(keyName);
        }

        public void RemoveSharedKeyIfExists(
            string key,
            string sharedName)
        {
            PreferencesWrapper.Remove(key, sharedName);
        }

        public void RemoveSharedKeyIfExists(
            string model,
            string key,
            string sharedName)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            RemoveSharedKeyIfExists(keyName, sharedName);
        }

        public void SetKey<T>(
            string key,
            T value)
        {
            // A null string is stored as string.Empty, matching the string.Empty default that
            // GetKeyValueOrDefault reads with; for any other T the value goes through unchanged.
            if (typeof(T) == typeof(string) && value == null)
                PreferencesWrapper.Set(key, string.Empty);
            else
                PreferencesWrapper.Set(key, value);
        }

        public void SetKey<T>(
            string model,
            string key,
            T value)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            // keyName is model.key, or key alone when model is null or empty.
            SetKey(keyName, value);
        }

        public void SetSharedKey<T>(
            string key,
            T value,
            string sharedName)
        {
            PreferencesWrapper.Set(key, value, sharedName);
        }

        public void SetSharedKey<T>(
            string model,
            string key,
            T value,
            string sharedName)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            SetSharedKey(keyName, value, sharedName);
        }
    }
}
