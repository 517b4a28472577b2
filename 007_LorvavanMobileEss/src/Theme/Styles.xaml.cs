using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        /// <summary>
        /// Lazy&lt;T&gt; defaults to thread-safe creation, so concurrent first access builds one
        /// instance.
        /// </summary>
        // Lazy implementation of singleton.
        private static readonly Lazy<Styles> lazyStyles = new Lazy<Styles>(() => new Styles());

        /// <summary>
        /// Created on first access; Lazy's default mode is thread-safe, so concurrent first calls
        /// still build one dictionary.
        /// </summary>
        public static Styles Instance => lazyStyles.Value;

        /// <summary>
        /// Stays public because XAML can instantiate the dictionary directly, so separate copies
        /// can exist beside Instance.
        /// </summary>
        public Styles()
        {
            InitializeComponent();
        }

        private void __InitComponentRuntime()
        {
            // Reads the markup tied to the Styles type at runtime.
            this.LoadFromXaml(typeof(Styles));
        }
    }
}
