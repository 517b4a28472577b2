/*
 * When attached to a Picker, enables it only when its ItemsSource holds two or more items and
 * disables it otherwise. The check re-runs whenever the picker raises PropertyChanged for
 * ItemsSource or Items.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Behaviors {

    public class PickerAutoReadOnlyBehavior : Behavior<Picker> {

        protected override void OnAttachedTo(BindableObject bindable) {

            if (bindable is Picker picker) {
                picker.PropertyChanged += OnBoundPropertyChanged;
            }
        }

        protected override void OnDetachingFrom(BindableObject bindable) {

            if (bindable is Picker picker) {
                picker.PropertyChanged -= OnBoundPropertyChanged;
            }
        }

        private void OnBoundPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName != "ItemsSource" && e.PropertyName != "Items") {
                return;
            }

            var picker = sender as Picker;

            // Example: null, empty or one-item sources all disable the picker, and a two-item
            // source enables it. Only those property-change notifications trigger this check.
            if (picker.ItemsSource == null || picker.ItemsSource.Count == 0 || picker.ItemsSource.Count == 1) {
                picker.IsEnabled = false;
                return;
            }

            picker.IsEnabled = true;
        }
    }
}
