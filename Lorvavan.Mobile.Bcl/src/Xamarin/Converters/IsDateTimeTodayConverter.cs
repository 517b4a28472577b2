/*
 * A one-way converter that reports whether a DateTime falls on the current local date; any other
 * input gives false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Converters
{
    public class IsDateTimeTodayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime dateTimeObject))
                return false;

            // Only the date parts are compared, so the time of day does not matter.
            return dateTimeObject.Date == DateTime.Now.Date;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("You can't go from a boolean to a DateTime");
        }
    }
}
