/*
 * A Xamarin.Forms view exposing one bindable boolean, IsActionable, which defaults to false and is
 * stored through GetValue and SetValue so bindings and styles can set it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;

namespace Lorvavan.Mobile.Ess.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionViewBadge : ContentView
    {
        /// <summary>
        /// The registered name is taken from nameof(IsActionable), so renaming the wrapper property
        /// keeps the two in step.
        /// </summary>
        public static readonly BindableProperty IsActionableProperty = new BindablePropertyBuilder()
           .SetPropertyName(nameof(IsActionable))
           .SetDeclaringType(typeof(ActionViewBadge))
           .SetReturnType(typeof(bool))
           .SetDefaultValue(false)
           .Create();

        public bool IsActionable
        {
            get => (bool)GetValue(IsActionableProperty);
            set => SetValue(IsActionableProperty, value);
        }

        public ActionViewBadge()
        {
            // Loads the compiled XAML layout for this view.
            InitializeComponent();
        }
    }
}
