/*
 * Contract for reading the current and operating-system CultureInfo and for setting a locale.
 */
using System.Globalization;

namespace Lorvavan.Mobile.Bcl.Xamarin.Localization
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCulture();
        CultureInfo GetCultureFromOperatingSystem();
        void SetLocale(CultureInfo ci);
    }
}
