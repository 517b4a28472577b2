/*
 * A Span that formats its own text. When StringFormat changes, string.Format applies it to the
 * span's current Text and the result replaces Text.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public class FormattableSpan : Span
    {
        public string StringFormat
        {
            get => GetValue(StringFormatProperty)?.ToString();
            set => SetValue(StringFormatProperty, value);
        }

        public static BindableProperty StringFormatProperty = new BindablePropertyBuilder()
            .SetDeclaringType(typeof(FormattableSpan))
            .SetReturnType(typeof(string))
            .SetDefaultValue(string.Empty)
            .SetPropertyName(nameof(StringFormat))
            .SetPropertyChangedDelegate(OnStringFormatChanged)
            .Create();

        private static void OnStringFormatChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            if (!(bindableObject is FormattableSpan))
                return;

            var selfReference = bindableObject as FormattableSpan;
            // With StringFormat "{0} km" and Text "5", Text becomes "5 km".
            selfReference.Text = string.Format(
                selfReference.StringFormat, selfReference.Text
            );
        }
    }
}
