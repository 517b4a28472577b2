/*
 * Holds shared localization state built once by Initialize from an IAppLanguageManager: a
 * ResourceManager over the string resources type's full name and assembly, and the supported
 * cultures made from its language codes. CurrentLanguage reads SupportedLanguages, so Initialize
 * has to run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using Lorvavan.Mobile.Bcl.Ioc;

namespace Lorvavan.Mobile.Bcl.Xamarin.Localization
{
  public class LanguageManager
  {
    private bool isInitialized = false;

    private static readonly Lazy<LanguageManager> lazyManager = new Lazy<LanguageManager>(() => new LanguageManager());

    public static LanguageManager Instance => lazyManager.Value;

    public LanguageManager()
    {
    }

    public IAppLanguageManager AppLanguageManager { get; private set; }

    public IList<CultureInfo> SupportedLanguages { get; private set; }

    public ResourceManager ResourceManager { get; private set; }

    public CultureInfo CurrentLanguage
    {
      get
      {
        var lang = IocAdapter.Get<ILocalize>().GetCurrentCulture();
        // Matches on the two-letter ISO code only, so a device culture of fr-CA picks a supported
        // fr-FR; with no match it returns null.
        return SupportedLanguages.FirstOrDefault(ci => ci.TwoLetterISOLanguageName == lang.TwoLetterISOLanguageName);
      }
    }

    public void Initialize(IAppLanguageManager alm)
    {
      // Later calls are ignored, so the first manager passed in stays in effect.
      if (isInitialized) return;

      isInitialized = true;

      AppLanguageManager = alm;

      var stringResourcesTypeFullName = alm.StringResourcesType.FullName;
      var stringResourcesTypeAssembly = alm.StringResourcesType.GetTypeInfo().Assembly;

      ResourceManager = new ResourceManager(stringResourcesTypeFullName, stringResourcesTypeAssembly);

      SupportedLanguages = new List<CultureInfo>();

      foreach (var iso in alm.LanguageCodes)
      {
        SupportedLanguages.Add(new CultureInfo(iso));
      }
    }
  }
}
