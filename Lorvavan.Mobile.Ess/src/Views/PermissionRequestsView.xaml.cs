/*
 * Runs the XAML-bound view model's load and unload commands as the page appears and disappears,
 * and blocks the back button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;


namespace Lorvavan.Mobile.Ess.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PermissionRequestsView : ContentPage, IEssUserPage {
        private readonly PermissionRequestsViewModel viewModel;

        public PermissionRequestsView() {
            InitializeComponent();

            // Stays null if the XAML binds another type; the commands are then skipped.
            this.viewModel = this.BindingContext as PermissionRequestsViewModel;
        }

        protected override void OnAppearing() {
            this.viewModel?.LoadedCommand?.ExecuteAsync();
        }

        protected override void OnDisappearing() {
            this.viewModel?.UnloadedCommand?.Execute(null);
        }

        protected override bool OnBackButtonPressed() {
            // True marks the press handled, so the page is not popped.
            return true;
        }
    }
}
