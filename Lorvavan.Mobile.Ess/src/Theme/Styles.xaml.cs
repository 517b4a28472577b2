using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        // Lazy implementation of singleton.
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
    }
}
