/*
 * An Image whose Source follows the bindable Data byte array. When Data changes to a non-empty
 * array, the property-changed callback wraps it in a stream-backed ImageSource.
 */
using System.IO;
using System.Linq;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public class ByteImageView : Image
    {
        public static readonly BindableProperty DataProperty = new BindablePropertyBuilder()
           .SetPropertyName(nameof(Data))
           .SetReturnType(typeof(byte[]))
           .SetDeclaringType(typeof(ByteImageView))
           .SetDefaultValue(null)
           .SetPropertyChangedDelegate(OnDataPropertyChanged)
           .Create();

        private static void OnDataPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var selfReference = (ByteImageView)bindable;
            var imageData = (byte[])newValue;
            // Null or empty arrays return early and leave the previous Source in place.
            if (imageData == null || !imageData.Any())
                return; //cant convert anything

            // The factory creates a new MemoryStream over the same array each time the image
            // source is read.
            selfReference.Source = ImageSource.FromStream(() => new MemoryStream(imageData));
        }

        public byte[] Data
        {
            get => (byte[])GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }
    }
}
