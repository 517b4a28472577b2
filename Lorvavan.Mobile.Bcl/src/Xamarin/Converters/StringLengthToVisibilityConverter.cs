/*
 * A one-way converter that returns true for a non-empty string; null, non-string values and empty
 * strings give false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Converters
{
    public class StringLengthToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string textObject))
                return false;

            // Strings made only of whitespace count as non-empty and give true.
            return !string.IsNullOrEmpty(textObject);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("You can't convert a bool to a string");
        }
    }
}
