using System;
using System.Globalization;
using System.Resources;
using Lorvavan.Mobile.Bcl.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static System.DateTime;

namespace Lorvavan.Mobile.Bcl.Xamarin.Localization
{
	/// <summary>
	/// ContentProperty lets XAML pass the key positionally, as {Translate MyKey}.
	/// </summary>
	[ContentProperty("Text")]
	public class TranslateExtension : IMarkupExtension
	{
		private readonly CultureInfo culture;

		public string Text { get; set; }

		public TranslateExtension()
		{
			// On other platforms culture stays null, and ResourceManager falls back to the current
			// UI culture.
			if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
			{
				culture = IocAdapter.Get<ILocalize>().GetCurrentCulture();
			}
		}

		/// <summary>
		/// This is where the value is get and returned, it happen once because it not a bind SO the language will not change unless you restart the app
		/// </summary>
		public object ProvideValue(IServiceProvider serviceProvider)
		{
			if (Text == null)
				return string.Empty;

			// Requires LanguageManager.Initialize to have run, since ResourceManager is null until
			// then.
			var translation = LanguageManager.Instance.ResourceManager.GetString(Text, culture);

			if (translation == null)
			{
				translation = Text; // returns the key, which is displayed to the user
			}

			return translation;
		}

	}
}
