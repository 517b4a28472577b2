/*
 * Exposes the colors of a compiled XAML resource dictionary, each in light and dark variants, as
 * typed properties with one lazily created shared instance. The XAML entries load in the
 * constructor, and each property looks up its key afresh on every read.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Colors : ResourceDictionary
    {
        // Singleton accessor
        public static Colors Instance => lazyColors.Value;

        /// <summary>
        /// Lazy builds the instance on first use of Instance, and only once, even across threads;
        /// the constructor stays public, so other instances can still be made.
        /// </summary>
        private static readonly Lazy<Colors> lazyColors = new Lazy<Colors>(() => new Colors());

        // Color accessor properties
        public Color PrimaryColor_Light => (Color)this["PrimaryColor_Light"];
        /// <summary>
        /// The cast fails if the stored entry is not a Color.
        /// </summary>
        public Color PrimaryColor_Dark => (Color)this["PrimaryColor_Dark"];
        public Color PrimaryDarkColor_Light => (Color)this["PrimaryDarkColor_Light"];
        public Color PrimaryDarkColor_Dark => (Color)this["PrimaryDarkColor_Dark"];

        public Color AdminColor_Light => (Color)this["AdminColor_Light"];
        public Color AdminColor_Dark => (Color)this["AdminColor_Dark"];
        public Color AdminDarkColor_Light => (Color)this["AdminDarkColor_Light"];
        public Color AdminDarkColor_Dark => (Color)this["AdminDarkColor_Dark"];
        public Color AdminAccentColor_Light => (Color)this["AdminAccentColor_Light"];
        public Color AdminAccentColor_Dark => (Color)this["AdminAccentColor_Dark"];

        public Color PrimaryTextColor_Light => (Color)this["PrimaryTextColor_Light"];
        public Color PrimaryTextColor_Dark => (Color)this["PrimaryTextColor_Dark"];
        public Color NavBarTextColor_Light => (Color)this["NavBarTextColor_Light"];
        public Color NavBarTextColor_Dark => (Color)this["NavBarTextColor_Dark"];

        public Colors()
        {
            // Loads the XAML entries that the property lookups read.
            InitializeComponent();
        }
    }
}
