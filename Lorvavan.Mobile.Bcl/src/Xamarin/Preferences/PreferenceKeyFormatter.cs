/*
 * Builds storage key names: a null or empty model leaves the key unchanged, otherwise model "User"
 * and key "Token" give "User.Token".
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Preferences
{
    static class PreferenceKeyFormatter
    {
        public static string GetKeyName(
            string model,
            string key)
        {
            if (string.IsNullOrEmpty(model))
                return key;

            return $"{model}.{key}";
        }
    }
}
