/*
 * Read-only holder of a platform culture string and its language and locale codes, all set in the
 * constructor; ToString returns the full string.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Localization
{
    public class PlatformCulture
    {
        public string PlatformString { get; }
        public string LanguageCode { get; }
        public string LocaleCode { get; }

        public PlatformCulture(string plat, string lang, string loc)
        {
            PlatformString = plat;
            LanguageCode = lang;
            LocaleCode = loc;
        }

        public override string ToString()
        {
            return PlatformString;
        }
    }
}
