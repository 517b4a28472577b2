using System;

namespace Lorvavan.Mobile.Bcl.Xamarin.Localization
{
	public static class PlatformCultureParser
    {
        /// <summary>
        /// "en_US" becomes "en-US" with language "en" and locale "US". Only the first two parts are
        /// kept, so "zh-Hans-CN" gives locale "Hans".
        /// </summary>
        public static PlatformCulture Parse(string platformCultureString)
        {
            if (string.IsNullOrEmpty(platformCultureString))
                throw new ArgumentException("Expected culture identifier", nameof(platformCultureString));

            string netLanguage = platformCultureString.Replace("_", "-");
            int hyphen = netLanguage.IndexOf("-", StringComparison.Ordinal);
            // A hyphen at index 0, as in "-US", is treated as language-only and keeps the whole
            // string.
            bool isNeutralCulture = hyphen <= 0;

            if (!isNeutralCulture)
            {
                // Get self and parent as all we have is language-locale i.e. fr-FR
                string[] parts = netLanguage.Split('-');
                string language = parts[0];
                string locale = parts[1];
                return new PlatformCulture(netLanguage, language, locale);
            }

            // it's language only e.g. "fr" so the locale is not known
            return new PlatformCulture(netLanguage, netLanguage, string.Empty);
        }
    }
}
