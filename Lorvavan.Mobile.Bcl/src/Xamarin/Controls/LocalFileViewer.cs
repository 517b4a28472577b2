using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public class LocalFileViewer : WebView
    {
        public static readonly BindableProperty UriProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(Uri))
            .SetReturnType(typeof(string))
            .SetDeclaringType(typeof(LocalFileViewer))
            .SetDefaultValue(null)
            .SetDefaultBindingMode(BindingMode.TwoWay)
            .SetPropertyChangedDelegate((viewer, oldValue, newValue) => ((LocalFileViewer)viewer).Source = (string)newValue)
            .Create();

        /// <summary>
        /// A separate string property that binds two-way by default; each new value is shown as the
        /// WebView.Source.
        /// </summary>
        public string Uri
        {
            get => (string)GetValue(UriProperty);
            set => SetValue(UriProperty, value);
        }

        public LocalFileViewer()
        {

        }
    }
}
