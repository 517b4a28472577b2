/*
 * A Xamarin.Forms page that runs its view model's load command when shown and its unload command
 * when hidden, and blocks the hardware back button.
 */
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileSettingsView : ContentPage, IEssUserPage
    {
        private readonly ProfileSettingsViewModel viewModel;

        public ProfileSettingsView()
        {
            InitializeComponent();

            // If the binding context after InitializeComponent isn't a ProfileSettingsViewModel,
            // viewModel stays null and the lifecycle calls below do nothing.
            this.viewModel = this.BindingContext as ProfileSettingsViewModel;
        }

        protected override void OnAppearing()
        {
            this.viewModel?.LoadedCommand?.ExecuteAsync();
        }

        protected override void OnDisappearing()
        {
            this.viewModel?.UnloadedCommand?.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so it doesn't pop this page.
            return true;
        }
    }
}
