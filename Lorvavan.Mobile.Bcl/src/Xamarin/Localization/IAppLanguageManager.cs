/*
 * Contract exposing a Type for string resources and an enumerable of language codes.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.Xamarin.Localization
{
    public interface IAppLanguageManager
    {
        Type StringResourcesType { get; }
        IEnumerable<string> LanguageCodes { get; }
    }
}
