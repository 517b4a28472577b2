/*
 * Gives typed access to values defined in a XAML resource dictionary, built once on first use.
 * Each property looks up the key matching its own name and casts the stored value, so a missing
 * key or a value of another type throws on read.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Values : ResourceDictionary
    {
        #region Singleton

        /// <summary>
        /// Lazy's default mode is thread-safe, so concurrent first reads share one instance.
        /// </summary>
        private static readonly Lazy<Values> lazyValues =
            new Lazy<Values>(() => new Values());

        public static Values Instance => lazyValues.Value;

        #endregion

        /// <summary>
        /// The key comes from nameof, so renaming a property means renaming its XAML key too.
        /// </summary>
        public Thickness TopMargin => (Thickness)this[nameof(TopMargin)];

        public string FontAwesomeBrandsFontFamily => (string)this[nameof(FontAwesomeBrandsFontFamily)];
        public string FontAwesomeRegularFontFamily => (string)this[nameof(FontAwesomeRegularFontFamily)];
        public string FontAwesomeSolidFontFamily => (string)this[nameof(FontAwesomeSolidFontFamily)];

        public string RalewayRegularFontFamily => (string)this[nameof(RalewayRegularFontFamily)];
        public string RalewayBoldFontFamily => (string)this[nameof(RalewayBoldFontFamily)];

        public double DefaultFontSize => (double)this[nameof(DefaultFontSize)];

        public Thickness HeaderGapMargin => (Thickness)this[nameof(HeaderGapMargin)];

        public Values()
        {
            // This fills the dictionary from the XAML and must run before any property is read.
            this.InitializeComponent();
        }
    }
}
