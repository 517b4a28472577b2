/*
 * A RoundedFrame that adds a bindable double BorderWidth property. The class only stores the value
 * and draws nothing itself.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls {

    public class RoundedBorderFrame : RoundedFrame {

        public static BindableProperty BorderWidthProperty =
            new BindablePropertyBuilder().SetPropertyName(nameof(BorderWidth))
                .SetReturnType(typeof(double))
                .SetDeclaringType(typeof(RoundedBorderFrame))
                .Create();

        public double BorderWidth {
            // The getter casts to double, so the stored value must be a double.
            get { return (double)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }
    }
}
