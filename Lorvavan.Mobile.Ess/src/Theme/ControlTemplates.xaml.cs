/*
 * Builds the compiled XAML control templates and exposes one shared instance, created on first use
 * through a lazy static field.
 */
using System;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlTemplates
    {
        #region Singleton Implementation

        /// <summary>
        /// Lazy's default thread-safe mode runs the constructor at most once, on the first read of
        /// Instance.
        /// </summary>
        private static readonly Lazy<ControlTemplates> lazyControlTemplates = new Lazy<ControlTemplates>(() => new ControlTemplates());

        public static ControlTemplates Instance
        {
            get
            {
                return lazyControlTemplates.Value;
            }
        }

        #endregion Singleton Implementation

        public ControlTemplates()
        {
            // Loads the compiled XAML content into this object.
            InitializeComponent();
        }
    }
}
