/*
 * A page that blocks going back, runs its binding-context view model's load and unload commands as
 * it appears and disappears, and focuses the password entry shortly after appearing.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationConfirmPasswordView : ContentPage, IEssUserPage
    {
        private readonly RegistrationConfirmPasswordViewModel viewModel;

        public RegistrationConfirmPasswordView()
        {
            this.InitializeComponent();
            // This is null if the XAML binding context is another type, and the null-conditional
            // calls below then do nothing.
            this.viewModel = this.BindingContext as RegistrationConfirmPasswordViewModel;
            NavigationPage.SetHasBackButton(this, false);
        }

        private async void FocusPasswordEntry()
        {
            // Focus is requested 100 ms after OnAppearing returns rather than during it.
            await System.Threading.Tasks.Task.Delay(100);
            this.PasswordEntry.Focus();
        }

        protected override void OnAppearing()
        {
            this.viewModel?.LoadedCommand?.Execute();
            this.FocusPasswordEntry();
        }

        protected override void OnDisappearing() => this.viewModel?.UnloadedCommand?.Execute();

        /// <summary>
        /// Returning true marks the hardware back press as handled, so the page stays.
        /// </summary>
        protected override bool OnBackButtonPressed() => true;
    }
}
