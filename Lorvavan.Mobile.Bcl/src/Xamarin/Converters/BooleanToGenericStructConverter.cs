/*
 * A value converter that maps a bool to one of three configured struct values and maps those
 * values back to a bool.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Converters
{
    public class BooleanToGenericStructConverter<T> : IValueConverter where T : struct
    {
        public T TrueValue { get; set; }
        public T FalseValue { get; set; }
        public T NullValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any input that is not a bool, not just null, yields NullValue.
            if (value == null || !(value is bool))
                return NullValue;

            var boolean = System.Convert.ToBoolean(value);
            if (boolean)
                return TrueValue;
            return FalseValue;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !(value is T))
                return null;

            var tValue = (T)value;
            // Checked in this order, so if TrueValue equals FalseValue the result is true. A value
            // that matches neither, such as a distinct NullValue, gives null.
            if (tValue.Equals(TrueValue))
                return true;
            if (tValue.Equals(FalseValue))
                return false;

            return null;
        }
    }
}
