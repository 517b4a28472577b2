/*
 * Maps a string to visibility: non-empty text gives true. When the parameter is exactly "negate",
 * the result flips, so null or empty text gives true. A non-string value or parameter gives false
 * whether or not negation is asked for.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Converters
{
	public class StringVisibilityConverter : IValueConverter
	{
		public const string NEGATE_PARAMETER = "negate";

		/// <summary>
		/// A non-string parameter becomes null here and so counts as not negated.
		/// </summary>
		private bool GetIsNegatedParameter(object parameter)
		{
			string s = parameter as string;
			return GetIsNegatedParameter(s);
		}
		
		private bool GetIsNegatedParameter(string parameter)
		{
			// Plain string equality is ordinal and case-sensitive, so "Negate" doesn't negate.
			return parameter == NEGATE_PARAMETER;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value != null && !(value is string))
				return false;

			if (parameter != null && !(parameter is string))
				return false;

			var s = value as string;
			var isEmpty = string.IsNullOrEmpty(s);
			
			var isNegated = GetIsNegatedParameter(parameter);

			// Example with "negate": null or "" gives true, and "x" gives false.
			if (isNegated)
				return isEmpty;
			
			return !isEmpty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException("Can't convert a Boolean back to the original String");
		}
	}
}
