/*
 * A converter that passes a boolean through, or inverts it when the parameter is "negate", "neg"
 * or "n". ConvertBack applies the same rule, so both directions are symmetric.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Converters
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToBoolean turns null into false and throws for a value it cannot convert,
            // such as a string other than "True" or "False".
            var boolValue = System.Convert.ToBoolean(value);
            var paramString = parameter?.ToString() ?? "";
            switch (paramString)
            {
                case "negate":
                case "neg":
                case "n":
                    return !boolValue;
                default:
                    return boolValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var boolValue = System.Convert.ToBoolean(value);
            var paramString = parameter?.ToString() ?? "";
            switch (paramString)
            {
                case "negate":
                case "neg":
                case "n":
                    return !boolValue;
                default:
                    return boolValue;
            }
        }
    }
}
