/*
 * Reads plain preference values through PreferencesWrapper, optionally inside a named shared
 * container. Every overload that takes a model first joins model and key into one dotted key name
 * with PreferenceKeyFormatter, then calls the plain-key overload, so model "User" with key "Token"
 * is the same entry as key "User.Token". There are three read styles. GetKey and GetSharedKey
 * check existence first and throw when the key is absent. The ValueOrDefault methods pass a type
 * default, and the ValueOrFallback methods pass the caller's value.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.Xamarin.Preferences
{
    public class PreferencesReader : IPreferencesReader
    {
        public bool ContainsKey(
            string key)
        {
            return PreferencesWrapper.ContainsKey(key);
        }

        public bool ContainsKey(
            string model,
            string key)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return ContainsKey(keyName);
        }

        public bool ContainsSharedKey(
            string key,
            string sharedName)
        {
            return PreferencesWrapper.ContainsKey(key, sharedName);
        }

        public bool ContainsSharedKey(
            string model,
            string key,
            string sharedName)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return ContainsSharedKey(keyName, sharedName);
        }

        public T GetKey<T>(
            string key)
        {
            // The check runs first so an absent key raises KeyNotFoundException; only present keys
            // reach the default-passing read below.
            if (!ContainsKey(key))
                throw new KeyNotFoundException($"The key {key} does not exist.");

            return GetKeyValueOrDefault<T>(key);
        }

        public T GetKey<T>(
            string model,
            string key)
        {
            // A null or empty model reduces keyName to key itself.
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return GetKey<T>(keyName);
        }

        public T GetSharedKey<T>(
            string key,
            string sharedName)
        {
            // The message names the key but not the shared container it was looked up in.
            if (!ContainsSharedKey(key, sharedName))
                throw new KeyNotFoundException($"The key {key} does not exist.");

            return GetSharedKeyValueOrDefault<T>(key, sharedName);
        }

        public T GetSharedKey<T>(
            string model,
            string key,
            string sharedName)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return GetSharedKey<T>(keyName, sharedName);
        }

        public T GetKeyValueOrDefault<T>(
            string key)
        {
            // For strings the default passed is string.Empty rather than default(T), which would
            // be null; every other T, such as int or bool, passes default(T), e.g. 0 or false.
            if (typeof(T) == typeof(string))
                return (T)PreferencesWrapper.Get(key, string.Empty);

            return (T)PreferencesWrapper.Get(key, default(T));
        }

        public T GetKeyValueOrDefault<T>(
            string model,
            string key)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return GetKeyValueOrDefault<T>(keyName);
        }

        public T GetSharedKeyValueOrDefault<T>(
            string key,
            string sharedName)
        {
            // Same string rule as GetKeyValueOrDefault, applied inside the shared container named
            // by sharedName.
            if (typeof(T) == typeof(string))
                return (T)PreferencesWrapper.Get(key, string.Empty, sharedName);

            return (T)PreferencesWrapper.Get(key, default(T), sharedName);
        }

        public T GetSharedKeyValueOrDefault<T>(
            string model,
            string key,
            string sharedName)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return GetSharedKeyValueOrDefault<T>(keyName, sharedName);
        }

        public T GetKeyValueOrFallback<T>(
            string key,
            T fallbackValue)
        {
            // No existence check here: the caller's fallbackValue is handed to the wrapper as the
            // default.
            return (T)PreferencesWrapper.Get(key, fallbackValue);
        }

        public T GetKeyValueOrFallback<T>(
            string model,
            string key,
            T fallbackValue)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return GetKeyValueOrFallback(keyName, fallbackValue);
        }

        public T GetSharedKeyValueOrFallback<T>(
            string key,
            T fallbackValue,
            string sharedName)
        {
            return (T)PreferencesWrapper.Get(key, fallbackValue, sharedName);
        }

        public T GetSharedKeyValueOrFallback<T>(
            string model,
            string key,
            T fallbackValue,
            string sharedName)
        {
            var keyName = PreferenceKeyFormatter.GetKeyName(model, key);

            return GetSharedKeyValueOrFallback(keyName, fallbackValue, sharedName);
        }
    }
}
