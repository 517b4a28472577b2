using System;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Behaviors {

    /// <summary>
    /// https://docs.microsoft.com/en-us/xamarin/xamarin-forms/app-fundamentals/behaviors/creating?tabs=vswin
    /// </summary>
    public class BehaviorBase<T> : Behavior<T> where T : BindableObject {

        /// <summary>
        /// Kept so the binding context can be re-read whenever the attached object's context
        /// changes.
        /// </summary>
        public T AssociatedObject { get; private set; }

        //  This is called any time that the binding context of the
        //  associated object is changed. It calls the same event as it is bound to,
        //  and ensures that this behavior's binding context always tracks
        //  the BindingContext property of the associated object.
        private void OnBindingContextChanged(object sender, EventArgs e) {
            OnBindingContextChanged();
        }

        protected override void OnAttachedTo(T bindable) {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;

            // A null context is not copied, which leaves any context already set on the behavior
            // in place.
            if (bindable.BindingContext != null) {
                BindingContext = bindable.BindingContext;
            }

            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable) {
            base.OnDetachingFrom(bindable);
            // Unsubscribed before clearing AssociatedObject, because the handler dereferences it.
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
        }

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            // Mirrors the attached object's context so bindings declared on the behavior resolve
            // against the page's view model.
            BindingContext = AssociatedObject.BindingContext;
        }
    }
}
