/*
 * A XAML-compiled resource dictionary, shared through one lazily built instance, with a typed
 * getter that reads one brush from it by key.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Theme
{
    /// <summary>
    /// Represents the Brushes in this App.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Brushes : ResourceDictionary
    {

        #region Lazy Loading Singleton Pattern
        /// <summary>
        /// Lazy&lt;T&gt; defaults to thread-safe creation, so concurrent first reads of Instance
        /// still build only one dictionary.
        /// </summary>
        static readonly Lazy<Brushes> lazyBrushes =
            new Lazy<Brushes>(() => new Brushes());

        public static Brushes Instance => lazyBrushes.Value;

        #endregion

        #region Properties
        /// <summary>
        /// The lookup key is the property's own name, so the XAML entry must use exactly that key
        /// and hold a SolidColorBrush, or the cast fails.
        /// </summary>
        public SolidColorBrush PrimaryColorBrush => (SolidColorBrush)this[nameof(PrimaryColorBrush)];
        #endregion

        #region Constructor

        public Brushes()
            => InitializeComponent();

        #endregion

    }
}
