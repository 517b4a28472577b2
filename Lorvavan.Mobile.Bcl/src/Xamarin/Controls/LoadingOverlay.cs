/*
 * A ContentView overlay with bindable OverlayText that hides the on-screen keyboard after its
 * Parent property changes. It resolves an IKeyboardDismisser through IocAdapter.SafeGet and sets
 * hasDismissedKeyboard only after a successful call. Later Parent changes then do nothing.
 */
using Xamarin.Forms;
using System.ComponentModel;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls
{
    public class LoadingOverlay : ContentView
    {
        public static readonly BindableProperty OverlayTextProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(OverlayText))
            .SetDeclaringType(typeof(LoadingOverlay))
            .SetReturnType(typeof(string))
            .SetDefaultValue(string.Empty)
            .Create();

        /// <summary>
        /// Once true, later Parent changes skip the dismissal; nothing in this class resets it.
        /// </summary>
        private bool hasDismissedKeyboard;

        public string OverlayText
        {
            get => (string)GetValue(OverlayTextProperty);
            set => SetValue(OverlayTextProperty, value);
        }

        public LoadingOverlay()
        {
            hasDismissedKeyboard = false;
            PropertyChanged += LoadingOverlay_PropertyChanged;
        }

        ~LoadingOverlay()
        {
            PropertyChanged -= LoadingOverlay_PropertyChanged;
        }

        private void LoadingOverlay_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName != nameof(Parent))
                return;

            if (hasDismissedKeyboard)
                return;

            var keyboardDismisser = IocAdapter.SafeGet<IKeyboardDismisser>();
            // With no dismisser available the flag stays false, so the next Parent change tries
            // again.
            if (keyboardDismisser == null)
                return;

            keyboardDismisser.DismissKeyboard();
            hasDismissedKeyboard = true;
        }
    }
}
