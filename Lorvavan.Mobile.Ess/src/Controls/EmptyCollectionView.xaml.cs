/*
 * Defines a content view whose layout comes from XAML compiled at build time, and exposes one
 * command and three collection-state flags as bindable properties for a page to bind. Each
 * property is registered through a builder with its name, type, declaring type and default. Each
 * wrapper property reads and writes through GetValue and SetValue, so bindings and code share one
 * stored value.
 */
using System.Windows.Input;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyCollectionView : ContentView
    {
        /// <summary>
        ///     The refresh command property
        /// </summary>
        public static readonly BindableProperty RefreshCommandProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(RefreshCommand))
            .SetReturnType(typeof(ICommand))
            .SetDeclaringType(typeof(EmptyCollectionView))
            .SetDefaultValue(null).Create();

        /// <summary>
        ///     The refresh command
        /// </summary>
        public ICommand RefreshCommand
        {
            // The cast allows null, which is the default until a command is bound.
            get => (ICommand)GetValue(RefreshCommandProperty);
            set => SetValue(RefreshCommandProperty, value);
        }

        /// <summary>
        /// Using nameof keeps the registered name in step with the wrapper property.
        /// </summary>
        public static readonly BindableProperty IsCollectionLoadingProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(IsCollectionLoading))
            .SetReturnType(typeof(bool))
            .SetDeclaringType(typeof(EmptyCollectionView))
            .SetDefaultValue(false).Create();

        public bool IsCollectionLoading
        {
            // The false default means this unboxing finds a bool before any binding sets one.
            get => (bool)GetValue(IsCollectionLoadingProperty);
            set => SetValue(IsCollectionLoadingProperty, value);
        }

        /// <summary>
        /// Registered like the loading flag, and also defaults to false.
        /// </summary>
        public static readonly BindableProperty IsCollectionRefreshingProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(IsCollectionRefreshing))
            .SetReturnType(typeof(bool))
            .SetDeclaringType(typeof(EmptyCollectionView))
            .SetDefaultValue(false).Create();

        public bool IsCollectionRefreshing
        {
            get => (bool)GetValue(IsCollectionRefreshingProperty);
            set => SetValue(IsCollectionRefreshingProperty, value);
        }

        /// <summary>
        /// Defaults to false, like the other two flags.
        /// </summary>
        public static readonly BindableProperty IsCollectionUnloadingProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(IsCollectionUnloading))
            .SetReturnType(typeof(bool))
            .SetDeclaringType(typeof(EmptyCollectionView))
            .SetDefaultValue(false).Create();

        public bool IsCollectionUnloading
        {
            get => (bool)GetValue(IsCollectionUnloadingProperty);
            set => SetValue(IsCollectionUnloadingProperty, value);
        }

        public EmptyCollectionView()
        {
            // Builds the XAML-defined child content; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
