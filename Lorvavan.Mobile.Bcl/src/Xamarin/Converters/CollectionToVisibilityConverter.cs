/*
 * A one-way converter that returns true only for a non-empty IEnumerable<object>; null, other
 * types and empty sequences give false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Converters
{
    public class CollectionToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return false;

            // Covariance lets collections of reference types such as List<string> match here. A
            // List<int> does not match and yields false.
            if (!(value is IEnumerable<object> enumerable))
                return false;

            return enumerable.Any();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Can't convert a boolean to a collection");
        }
    }
}
