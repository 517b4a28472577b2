/*
 * Puts the static Xamarin.Essentials Preferences API behind object-typed Get and Set methods, and
 * passes Clear, ContainsKey and Remove straight through. Get and Set check types in the same
 * order, and both turn a Guid into a string. A value written by Set can therefore be read back by
 * Get when the default has the same runtime type. Each member comes in two forms: one uses the
 * default container and one takes a sharedName. A value is only visible to calls that pass the
 * same sharedName it was written with.
 */
using System;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.Preferences
{
    /// <summary>
    /// Maps boxed values onto the typed Xamarin.Essentials overloads; only bool, DateTime, double,
    /// float, Guid, int, long and string are supported.
    /// </summary>
    static class PreferencesWrapper
    {
        /// <summary>
        /// Empties only the container named by sharedName; the default container and other named
        /// containers are left as they are.
        /// </summary>
        public static void Clear(
            string sharedName)
        {
            global::Xamarin.Essentials.Preferences.Clear(sharedName);
        }

        /// <summary>
        /// Acts only on the default container, so values written through any sharedName overload
        /// remain.
        /// </summary>
        public static void Clear()
        {
            global::Xamarin.Essentials.Preferences.Clear();
        }

        /// <summary>
        /// Checks for the key in the named container only; a key written without a sharedName is
        /// not found here.
        /// </summary>
        public static bool ContainsKey(
            string key,
            string sharedName)
        {
            return global::Xamarin.Essentials.Preferences.ContainsKey(key, sharedName);
        }

        public static bool ContainsKey(
            string key)
        {
            return global::Xamarin.Essentials.Preferences.ContainsKey(key);
        }

        /// <summary>
        /// The runtime type of defaultValue picks the overload, so a value stored under another
        /// type is read using the type of the default.
        /// </summary>
        public static object Get(
            string key,
            object defaultValue)
        {
            // The result is boxed, so the caller must unbox it to the default's type: a default of
            // 0 returns a boxed int, while 0L returns a boxed long. Boxed types that Convert could
            // handle but that have no branch, such as short or decimal, still fall through to the
            // exception.
            if (defaultValue is bool)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToBoolean(defaultValue));

            if (defaultValue is DateTime)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToDateTime(defaultValue));

            if (defaultValue is double)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToDouble(defaultValue));

            if (defaultValue is float)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToSingle(defaultValue));

            // Guids are stored as strings; Guid.Empty gives "00000000-0000-0000-0000-000000000000"
            // as the default.
            if (defaultValue is Guid)
            {
                // Convert.ToString writes a Guid in the same hyphenated form that Set stores, so a
                // value written by Set parses back to the same Guid.
                var guidString = global::Xamarin.Essentials.Preferences.Get(key, Convert.ToString(defaultValue));
                // Guid.Parse throws FormatException if the stored string is not a valid Guid.
                return Guid.Parse(guidString);
            }

            if (defaultValue is int)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToInt32(defaultValue));

            if (defaultValue is long)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToInt64(defaultValue));

            if (defaultValue is string)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToString(defaultValue));

            // Null matches no type pattern, so a null default lands here with "UNKNOWN" in the
            // message.
            throw new NotSupportedException($"Unsupported type: {defaultValue?.GetType().Name ?? "UNKNOWN"}");
        }

        /// <summary>
        /// Uses the same dispatch as the unshared Get, but every library call also gets sharedName,
        /// so the lookup and the default apply to that container only.
        /// </summary>
        public static object Get(
            string key,
            object defaultValue,
            string sharedName)
        {
            if (defaultValue is bool)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToBoolean(defaultValue), sharedName);

            if (defaultValue is DateTime)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToDateTime(defaultValue), sharedName);

            if (defaultValue is double)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToDouble(defaultValue), sharedName);

            if (defaultValue is float)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToSingle(defaultValue), sharedName);

            if (defaultValue is Guid)
            {
                // The shared overload guards against a null conversion before calling the library.
                var defaultGuidString = Convert.ToString(defaultValue) ?? string.Empty;
                var guidString = global::Xamarin.Essentials.Preferences.Get(key, defaultGuidString, sharedName);
                // A stored string that is not a valid Guid throws here; the default is not
                // returned in that case.
                return Guid.Parse(guidString);
            }

            if (defaultValue is int)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToInt32(defaultValue), sharedName);

            if (defaultValue is long)
                return global::Xamarin.Essentials.Preferences.Get(key, Convert.ToInt64(defaultValue), sharedName);

            // A null string never reaches this branch, because "is string" is false for null; that
            // case throws below.
            if (defaultValue is string)
            {
                var defaultString = Convert.ToString(defaultValue) ?? string.Empty;

                return global::Xamarin.Essentials.Preferences.Get(key, defaultString, sharedName);
            }

            throw new NotSupportedException($"Unsupported type: {defaultValue?.GetType().Name ?? "UNKNOWN"}");
        }

        /// <summary>
        /// Deletes the key from the named container only.
        /// </summary>
        public static void Remove(
            string key,
            string sharedName)
        {
            global::Xamarin.Essentials.Preferences.Remove(key, sharedName);
        }

        /// <summary>
        /// Deletes the key from the default container only.
        /// </summary>
        public static void Remove(
            string key)
        {
            global::Xamarin.Essentials.Preferences.Remove(key);
        }

        /// <summary>
        /// Guids are written as strings so the Guid branch of Get can parse them back.
        /// </summary>
        public static void Set(
            string key,
            object value)
        {
            // Each type pattern matches only a non-null boxed value of exactly that type, so the
            // Convert call inside a case cannot fail. An int never reaches the long case: it is
            // stored as an int and must be read back with an int default.
            switch (value)
            {
                case bool _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToBoolean(value));
                    break;

                case DateTime _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToDateTime(value));
                    break;

                case double _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToDouble(value));
                    break;

                case float _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToSingle(value));
                    break;

                case Guid _:
                    // Because the Guid is stored as text, a Get with a string default returns the
                    // raw text rather than a Guid.
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToString(value));
                    break;

                case int _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToInt32(value));
                    break;

                case long _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToInt64(value));
                    break;

                case string _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToString(value));
                    break;

                default:
                    // Null values throw here, so callers must turn null strings into empty ones
                    // first.
                    throw new NotSupportedException($"Unsupported type: {value?.GetType().Name ?? "UNKNOWN"}");
            }
        }

        /// <summary>
        /// Matches the unshared Set case for case, but writes into the container named by
        /// sharedName.
        /// </summary>
        public static void Set(
            string key,
            object value,
            string sharedName)
        {
            switch (value)
            {
                case bool _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToBoolean(value), sharedName);
                    break;

                case DateTime _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToDateTime(value), sharedName);
                    break;

                case double _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToDouble(value), sharedName);
                    break;

                case float _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToSingle(value), sharedName);
                    break;

                case Guid _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToString(value), sharedName);
                    break;

                case int _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToInt32(value), sharedName);
                    break;

                case long _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToInt64(value), sharedName);
                    break;

                case string _:
                    global::Xamarin.Essentials.Preferences.Set(key, Convert.ToString(value), sharedName);
                    break;

                default:
                    // A null value matches no case, so it lands here, just as in the unshared Set.
                    throw new NotSupportedException($"Unsupported type: {value?.GetType().Name ?? "UNKNOWN"}");
            }
        }
    }
}
