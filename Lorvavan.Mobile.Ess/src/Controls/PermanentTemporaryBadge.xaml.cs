/*
 * Shows a badge whose frame and label take one of four style pairs, chosen by two bindable flags:
 * permanent or temporary, and abbreviated or full. A change to either flag runs its static
 * callback, which takes the new value and reads the other flag from the control. Both are passed
 * to UpdateControlStyle, which picks one Apply method to set the frame and label styles. Both
 * flags default to false, and Xamarin.Forms skips the callback when a value is set to what it
 * already is, so setting false on a new badge leaves the XAML styles in place.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;

namespace Lorvavan.Mobile.Ess.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PermanentTemporaryBadge : ContentView
    {
        /// <summary>
        /// Changes route to IsAbbreviatedPropertyChanged, which restyles the badge using the
        /// current IsPermanent value.
        /// </summary>
        public static readonly BindableProperty IsAbbreviatedProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(IsAbbreviated))
            .SetDeclaringType(typeof(PermanentTemporaryBadge))
            .SetReturnType(typeof(bool))
            .SetDefaultValue(false)
            .SetPropertyChangedDelegate(IsAbbreviatedPropertyChanged)
            .Create();
        /// <summary>
        /// Changes route to IsPermanentPropertyChanged, which restyles the badge using the current
        /// IsAbbreviated value.
        /// </summary>
        public static readonly BindableProperty IsPermanentProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(IsPermanent))
            .SetDeclaringType(typeof(PermanentTemporaryBadge))
            .SetReturnType(typeof(bool))
            .SetDefaultValue(false)
            .SetPropertyChangedDelegate(IsPermanentPropertyChanged)
            .Create();

        public PermanentTemporaryBadge()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each of these getters looks up its key in the application resources on every read and
        /// casts the result to Style, so a missing key or a non-Style value fails at the moment a
        /// style is applied.
        /// </summary>
        private Style PermanentBadgeFrameStyle => (Style)EssApp.Instance.Resources["PermanentBadgeFrameStyle"];
        private Style TemporaryBadgeFrameStyle => (Style)EssApp.Instance.Resources["TemporaryBadgeFrameStyle"];
        private Style PermanentBadgeAbbreviatedLabelStyle => (Style)EssApp.Instance.Resources["PermanentBadgeAbbreviatedLabelStyle"];
        private Style PermanentBadgeFullLabelStyle => (Style)EssApp.Instance.Resources["PermanentBadgeFullLabelStyle"];
        private Style TemporaryBadgeAbbreviatedLabelStyle => (Style)EssApp.Instance.Resources["TemporaryBadgeAbbreviatedLabelStyle"];
        private Style TemporaryBadgeFullLabelStyle => (Style)EssApp.Instance.Resources["TemporaryBadgeFullLabelStyle"];

        public bool IsAbbreviated
        {
            get => (bool)GetValue(IsAbbreviatedProperty);
            set => SetValue(IsAbbreviatedProperty, value);
        }

        public bool IsPermanent
        {
            get => (bool)GetValue(IsPermanentProperty);
            set => SetValue(IsPermanentProperty, value);
        }

        private void ApplyPermanentAbbreviatedStyle()
        {
            // The frame style depends only on IsPermanent, and the label style depends on both
            // flags.
            PermanentTemporaryBadgeFrame.Style = PermanentBadgeFrameStyle;
            PermanentTemporaryBadgeLabel.Style = PermanentBadgeAbbreviatedLabelStyle;
        }

        private void ApplyPermanentFullStyle()
        {
            PermanentTemporaryBadgeFrame.Style = PermanentBadgeFrameStyle;
            PermanentTemporaryBadgeLabel.Style = PermanentBadgeFullLabelStyle;
        }

        private void ApplyTemporaryAbbreviatedStyle()
        {
            PermanentTemporaryBadgeFrame.Style = TemporaryBadgeFrameStyle;
            PermanentTemporaryBadgeLabel.Style = TemporaryBadgeAbbreviatedLabelStyle;
        }

        private void ApplyTemporaryFullStyle()
        {
            PermanentTemporaryBadgeFrame.Style = TemporaryBadgeFrameStyle;
            PermanentTemporaryBadgeLabel.Style = TemporaryBadgeFullLabelStyle;
        }

        /// <summary>
        /// Example: isPermanent true and isAbbreviated false takes the second branch, so the badge
        /// gets the permanent frame and the full label. Both false reaches the final else and gets
        /// the temporary full style.
        /// </summary>
        private void UpdateControlStyle(bool isPermanent, bool isAbbreviated)
        {
            if (isPermanent && isAbbreviated)
                ApplyPermanentAbbreviatedStyle();
            else if (isPermanent && !isAbbreviated)
                ApplyPermanentFullStyle();
            else if (!isPermanent && isAbbreviated)
                ApplyTemporaryAbbreviatedStyle();
            else
                ApplyTemporaryFullStyle();
        }

        private static void IsAbbreviatedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Any bindable that is not a badge is ignored.
            if (!(bindable is PermanentTemporaryBadge))
                return;
            var control = bindable as PermanentTemporaryBadge;
            // Uses newValue for the changed flag and reads the other flag from the control, so
            // both flags are current when the style is chosen.
            var isAbbreviated = (bool)newValue;
            control.UpdateControlStyle(control.IsPermanent, isAbbreviated);
        }

        private static void IsPermanentPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is PermanentTemporaryBadge))
                return;
            var control = bindable as PermanentTemporaryBadge;
            // Same pairing as the abbreviated callback, but here the permanent flag comes from
            // newValue and the abbreviated flag from the control.
            var isPermanent = (bool)newValue;
            control.UpdateControlStyle(isPermanent, control.IsAbbreviated);
        }
    }
}
