/*
 * Shared renderer logic for FreeTextEntry. OnElementChanged first checks that the platform control
 * and the new element exist. It then subscribes to the element's PropertyChanged, so the callback
 * re-runs whenever a typing-related property changes. Finally it runs the callback once so the
 * current values are applied. The callback must not be null.
 */
using System;

namespace Lorvavan.Mobile.Bcl.Xamarin.Controls.BaseRenderers {

    /// <summary>
    /// https://github.com/AvantiPoint/rebound-keyboard/blob/master/samples/Rebound.Keyboard/Rebound.Keyboard/MaterialEntryRendererBase.cs
    /// </summary>
    public static class FreeTextEntryRendererBase {

        public static void OnElementChanged(object control, object newElement, Action<FreeTextEntry> updateTypingPropertiesCallback) {
            if (!AreElementsValid(control, newElement)) {
                return;
            }

            var element = (FreeTextEntry)newElement;
            element.PropertyChanged += (s, e) => {
                var sender = s as FreeTextEntry;
                var propertyName = e.PropertyName;
                OnPropertyChanged(sender, propertyName, updateTypingPropertiesCallback);
            };

            // This first call applies the current values; later updates come only through the
            // PropertyChanged handler above.
            updateTypingPropertiesCallback(element);
        }

        private static bool AreElementsValid(object control, object newElement) {
            return control != null && newElement != null && newElement is FreeTextEntry;
        }
        private static void OnPropertyChanged(FreeTextEntry sender, string propertyName, Action<FreeTextEntry> updateTypingPropertiesCallback) {
            if (sender == null) {
                return;
            }

            //  If we are not handling this here, then simply return and let the parent method handle it.
            if (!FreeTextEntry.IsTypingPropertyName(propertyName)) {
                // Property names that IsTypingPropertyName rejects are ignored here.
                return;
            }

            updateTypingPropertiesCallback(sender);
        }
    }
}
