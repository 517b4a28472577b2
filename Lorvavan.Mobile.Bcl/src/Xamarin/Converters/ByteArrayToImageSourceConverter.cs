/*
 * A one-way converter that wraps a byte array in a stream-backed ImageSource. Null or non-array
 * input gives null, and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Converters
{
    public class ByteArrayToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            if (!(value is byte[] rawData))
                return null;

            // Each read of the source gets a fresh MemoryStream over the same array.
            return ImageSource.FromStream(() => new MemoryStream(rawData));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Can't convert an image source to a byte array");
        }
    }
}
