using System;
using System.Linq;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	/// <summary>
	/// Reads the app links the Android head accepts: the forgot-password e-mail link
	/// (http/https, path .../ForgotPasswordSecurityQuestion/&lt;guid&gt;/Verify) and the same path in
	/// the app's own lorvavan-mobile: scheme. Any other link gives null.
	/// </summary>
	public class LorvavanUrlParser : ILorvavanUrlParser
	{
		private static readonly string[] ACCEPTED_SCHEMES = { "http", "https", "lorvavan-mobile" };

		public NavigationRequest ParseUrl(Uri uri)
		{
			if (uri == null || !uri.IsAbsoluteUri || !ACCEPTED_SCHEMES.Contains(uri.Scheme))
				return null;

			// In the app scheme the first segment may stand where a host would, so the whole text
			// after the scheme is split, not only the path.
			var address = uri.Scheme == "lorvavan-mobile"
				? uri.OriginalString.Substring(uri.Scheme.Length + 1).Split('?', '#')[0]
				: uri.AbsolutePath;
			var segments = address.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

			for (int i = 0; i + 2 < segments.Length; i++)
			{
				if (string.Equals(segments[i], "ForgotPasswordSecurityQuestion", StringComparison.OrdinalIgnoreCase)
				    && string.Equals(segments[i + 2], "Verify", StringComparison.OrdinalIgnoreCase)
				    && Guid.TryParse(Uri.UnescapeDataString(segments[i + 1]), out Guid userPasswordRecoveryGuid))
					return new NavigationRequest("ForgotPasswordSecurityQuestionViewModel", userPasswordRecoveryGuid);
			}

			return null;
		}

		public NavigationRequest ParseUrl(string url)
		{
			return Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? ParseUrl(uri) : null;
		}
	}
}
