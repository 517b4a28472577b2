using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class DictionaryExtensions
    {
        public static void Add<T, U>(this Dictionary<T, U> dictionary, KeyValuePair<T, U> kvp)
        {
            dictionary.Add(kvp.Key, kvp.Value);
        }

        /// <summary>
        /// Adds entries one by one. A duplicate key throws partway through, leaving the earlier
        /// entries already added.
        /// </summary>
        public static void AddRange<T, U>(this IDictionary<T, U> dictionary, IDictionary<T, U> itemsToAdd)
        {
            if (itemsToAdd == null)
                throw new ArgumentNullException(nameof(itemsToAdd), "Dictionary is null");

            foreach (var item in itemsToAdd)
                dictionary.Add(item);
        }

        /// <summary>
        /// Retrieves the value at the specified key and attempts to convert it to the passed in type.
        /// Any exception during the proccess of retrieving or converting the value will result in a return value of default(T)
        /// </summary>
        /// <typeparam name="TKey">Key type for the dictionary.</typeparam>
        /// <typeparam name="TValue">Value type of the dictionary.</typeparam>
        /// <typeparam name="TResult">The expected return type. Will return default(T) if any exceptions are encountered when retrieving or converting the value.</typeparam>
        /// <param name="dictionary">The dictionary containing the value.</param>
        /// <param name="key">The key to lookup.</param>
        public static TResult GetValueOrDefault<TKey, TValue, TResult>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            // Returns default(TResult) when the dictionary is null or empty, the key is missing,
            // the value is null, or conversion fails.
            if (IsNullOrEmpty(dictionary))
                return default(TResult);

            if (!dictionary.ContainsKey(key))
                return default(TResult);

            TValue value = dictionary[key];

            if (value == null)
                return default(TResult);

            // A value equal to default(TValue), such as 0 or false, is treated as missing and
            // returns default(TResult).
            if (value.Equals(default(TValue)))
                return default(TResult);

            try
            {
                // Convert.ChangeType only converts values that implement IConvertible. For
                // example, the string "42" converts to int 42.
                return (TResult)Convert.ChangeType(value, typeof(TResult));
            }
            catch
            {
                return default(TResult);
            }
        }

        /// <summary>
        /// Only changes existing keys. An unknown key throws, but pairs processed before it have
        /// already been updated.
        /// </summary>
        public static void UpdateRange<T, U>(this IDictionary<T, U> dictionary, IDictionary<T, U> itemsToUpdate)
        {
            if (itemsToUpdate == null)
                throw new ArgumentNullException(nameof(itemsToUpdate), "Dictionary is null");

            foreach (var item in itemsToUpdate)
            {
                if (!dictionary.ContainsKey(item.Key))
                    throw new ArgumentException($"The key {item.Key} does not exist in this dictionary");

                dictionary[item.Key] = item.Value;
            }
        }

        /// <summary>
        /// Removes by key only; the values in itemsToRemove are ignored. An unknown key throws
        /// after earlier keys are already removed.
        /// </summary>
        public static void RemoveRange<T, U>(this IDictionary<T, U> dictionary, IDictionary<T, U> itemsToRemove)
        {
            if (itemsToRemove == null)
                throw new ArgumentNullException(nameof(itemsToRemove), "Dictionary is null");

            foreach (var item in itemsToRemove)
            {
                if (!dictionary.ContainsKey(item.Key))
                    throw new ArgumentException($"The key {item.Key} does not exist in this dictionary");

                dictionary.Remove(item.Key);
            }
        }

        public static bool IsNullOrEmpty<T, U>(this IDictionary<T, U> dictionary) => dictionary == null || !dictionary.Any();

        public static string Stringify<T, U>(this IDictionary<T, U> dictionary)
        {
            return dictionary.Stringify(string.Empty, Environment.NewLine, " | ");
        }

        /// <summary>
        /// A null or empty dictionary gives the text "EMPTY" rather than an empty string.
        /// </summary>
        public static string Stringify<T, U>(this IDictionary<T, U> dictionary, string linePrefix, string lineDelimiter, string keyValueDelimiter)
        {
            if (IsNullOrEmpty(dictionary))
                return "EMPTY";

            var strBuilder = new StringBuilder();
            foreach (var item in dictionary)
            {
                // Each entry ends with lineDelimiter, so the output always ends with one.
                strBuilder.Append($"{linePrefix}Key: {item.Key}{keyValueDelimiter}Value: {item.Value}{lineDelimiter}");
            }

            return strBuilder.ToString();
        }
    }
}
