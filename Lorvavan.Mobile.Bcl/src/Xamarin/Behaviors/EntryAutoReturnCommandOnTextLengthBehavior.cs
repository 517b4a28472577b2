/*
 * When attached to an Entry, runs its ReturnCommand with ReturnCommandParameter as soon as the
 * text length reaches MaxLength, then clears the text.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Behaviors {

    public class EntryAutoReturnCommandOnTextLengthBehavior : Behavior<Entry> {

        /// <summary>
        /// The BindableObject overload is overridden, so the Entry type check is needed before
        /// subscribing.
        /// </summary>
        protected override void OnAttachedTo(BindableObject bindable) {

            if (bindable is Entry entry) {
                entry.TextChanged += OnTextChanged;
            }
        }

        protected override void OnDetachingFrom(BindableObject bindable) {

            if (bindable is Entry entry) {
                entry.TextChanged -= OnTextChanged;
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e) {

            if (!(sender is Entry entry)) {
                return;
            }

            // NewTextValue may be null, for example when Text is cleared to null, and then it
            // counts as empty.
            var updatedTextLength = e.NewTextValue?.Length ?? 0;

            // Example: with MaxLength 6, typing the sixth character fires the command. MaxLength
            // defaults to int.MaxValue, so it must be set for this to trigger.
            if (updatedTextLength < entry.MaxLength) {
                return;
            }

            if (entry.ReturnCommand == null) {
                return;
            }

            var returnCommandParam = entry.ReturnCommandParameter;
            entry.ReturnCommand.Execute(returnCommandParam);
            // Clearing happens after Execute, so the Entry still holds the full text while the
            // command runs.
            entry.Text = string.Empty;
        }
    }
}
