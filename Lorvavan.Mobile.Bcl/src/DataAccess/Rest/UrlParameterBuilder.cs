using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lorvavan.Mobile.Bcl.DataAccess.Rest
{
	/// <summary>
	/// <para><b>Url parameter builder.</b></para>
	/// <para>Builds a string of URL parameter to be sent to a REST endpoint.</para>
	/// <para>Each parameter passed must be of the form "parameterName=parameterData"</para>
	/// </summary>
	public class UrlParameterBuilder : IUrlParameterBuilder
	{
		/// <summary>
		/// <para><b>Blacklisted charcter replacements for URL parameters.</b></para>
		/// </summary>
		/// <remarks>
		/// https://www.w3schools.com/tags/ref_urlencode.ASP
		/// Left hand (key) is the blacklisted character.
		/// Right hand (value) is the sanitized equivalent.
		/// </remarks>
		readonly Dictionary<char, string> BLACKLISTED_URL_CHARACTER_SWAPS = new Dictionary<char, string>
		{
			{ ':', "%3A" },
			{ '/', "%2F" },
			{ '?', "%3F" },
			{ '&', "%26" },
			{ '%', "%25" },
			{ '#', "%23" },
			{ '[', "%5B" },
			{ ']', "%5D" },
			{ '@', "%40" },
			{ '!', "%21" },
			{ '$', "%24" },
			{ '\'', "%27" },
			{ '(', "%28" },
			{ ')', "%29" },
			{ '*', "%2A" },
			{ '+', "%2B" },
			{ ',', "%2C" },
			{ ';', "%3B" },
			{ ' ', "%20" }
		};

		/// <summary>
		/// <para><b>Sanitize parameter.</b></para>
		/// <para>Replace blacklisted characters with URL-safe equivalents.</para>
		/// </summary>
		/// <returns>The parameter.</returns>
		/// <param name="parameter">Parameter.</param>
		string SanitizeParameter(string parameter)
		{
			// Each character is handled alone, so '%' is always escaped too: an already encoded
			// "%20" becomes "%2520". Callers must pass raw, unencoded text.
			var sanitized = new StringBuilder();

			for (int i = 0; i < parameter.Length; i++)
			{
				char currentCharacter = parameter[i];
				
				// Our parameter data isn't blacklisted, keep it as is
				if (!BLACKLISTED_URL_CHARACTER_SWAPS.ContainsKey(currentCharacter))
				{
					// Characters outside the table, including non-ASCII letters, are copied
					// unchanged.
					sanitized.Append(currentCharacter);
					continue;
				}
				
				// The name and the data are escaped alike, but '=' is not in the table, so
				// "user=Someone Here" becomes "user=Someone%20Here" with its separator kept.
				string urlEncodedEquivalent = BLACKLISTED_URL_CHARACTER_SWAPS[currentCharacter];
				sanitized.Append(urlEncodedEquivalent);
			}

			return sanitized.ToString();
		}
		
		/// <summary>
		/// <para><b>Builds the url parameter string.</b></para>
		/// <para>
		/// Each parameter must be of the form: "parameterName=parameterData".
		/// This method makes no verification of the "urlParameters" input.
		/// </para>
		/// </summary>
		/// <param name="urlParameters">Url parameters.</param>
		public string BuildUrlParameterString(IEnumerable<string> urlParameters)
		{
			// A null sequence stays null and yields an empty string in the overload below.
			var urlParameterArray = urlParameters?.ToArray();
			return BuildUrlParameterString(urlParameterArray);
		}

		/// <summary>
		/// <para><b>Builds the url parameter string.</b></para>
		/// <para>
		/// Each parameter must be of the form: "parameterName=parameterData".
		/// This method makes no verification of the "urlParameters" input.
		/// </para>
		/// </summary>
		/// <param name="urlParameters">Url parameters.</param>
		public string BuildUrlParameterString(params string[] urlParameters)
		{
			// Null or empty input gives string.Empty; no leading '?' is added either way.
			if (urlParameters == null || !urlParameters.Any())
				return string.Empty;
			
			var urlParameterSanitized = new List<string>();
			foreach (string urlParameter in urlParameters)
			{
				string urlParameterSafe = SanitizeParameter(urlParameter);
				urlParameterSanitized.Add(urlParameterSafe);
			}

			// Final result: "user=Someone%20Here&order=3&name=Product-123&size=L"
			string parameterString = string.Join("&", urlParameterSanitized);
			// The joining '&' are added after escaping, so an '&' inside a parameter becomes %26
			// and cannot split it.
			return parameterString;
		}
	}
}
