/*
 * A one-way converter that returns NullValue for null input and NonNullValue for anything else.
 * ConvertBack throws because the original value can't be recovered.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Converters
{
    public class NullValueConverter<T> : IValueConverter
    {
        public T NullValue { get; set; }
        public T NonNullValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return NullValue;
            return NonNullValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Can't reconstruct the non-null value");
        }
    }
}
