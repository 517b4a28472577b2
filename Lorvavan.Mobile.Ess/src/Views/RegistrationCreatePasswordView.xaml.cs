/*
 * Code-behind for a password-creation page that hides the back button, forwards appearing and
 * disappearing to its view model's loaded and unloaded commands, and moves keyboard focus from the
 * password entry to the confirmation entry.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationCreatePasswordView : ContentPage, IEssUserPage
    {
        readonly RegistrationCreatePasswordViewModel viewModel;

        public RegistrationCreatePasswordView()
        {
            InitializeComponent();
            // The view model comes from the XAML binding context; if that is another type, this is
            // null and the lifecycle commands are skipped.
            viewModel = (BindingContext as RegistrationCreatePasswordViewModel);

            NavigationPage.SetHasBackButton(this, false);
        }

        void OnPasswordCompleted(object sender, EventArgs e)
        {
            ConfirmPasswordEntry.Focus();
        }

        async void FocusPasswordEntry()
        {
            // Focusing runs after a 100 ms wait rather than during OnAppearing itself.
            await Task.Delay(100);

            PasswordEntry.Focus();
        }

        protected override void OnAppearing()
        {
            viewModel?.LoadedCommand?.Execute();

            FocusPasswordEntry();
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the press unhandled, so the default back behaviour still
            // runs.
            return false;
        }
    }
}
