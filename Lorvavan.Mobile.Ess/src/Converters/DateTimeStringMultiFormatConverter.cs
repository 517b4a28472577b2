/*
 * Formats a bound DateTime with the format text passed as the converter parameter, using the
 * ApplyMultipleStringFormats extension, and parses strings back into DateTime.
 */
using System;
using System.Globalization;
using Lorvavan.Mobile.Bcl.Extensions;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Converters
{
	public class DateTimeStringMultiFormatConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || !(value is DateTime))
				return default(DateTime).ToString();

			var dt = (DateTime)value;
			var csFormats = parameter as string;
			return dt.ApplyMultipleStringFormats(csFormats);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var sDate = value as string;

			if (string.IsNullOrEmpty(sDate))
				return default(DateTime);

			// Parses with the current culture and throws on text it can't read.
			return DateTime.Parse(sDate);
		}
	}
}
