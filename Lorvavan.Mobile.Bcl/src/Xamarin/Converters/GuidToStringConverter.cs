/*
 * A converter between Guid values and their uppercase string form that parses the input's ToString
 * text in both directions.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Converters
{
    public class GuidToStringConverter : IValueConverter
    {
        private Guid ObjectToGuid(object guidObject)
        {
            if (guidObject == null)
                return Guid.Empty;

            var guidString = guidObject.ToString();
            // A failed parse leaves guid at Guid.Empty, so null and unparseable input both come
            // out as the empty Guid.
            Guid.TryParse(guidString, out Guid guid);
            return guid;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ObjectToGuid(value).ToString().ToUpper();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ObjectToGuid(value);
        }
    }
}
