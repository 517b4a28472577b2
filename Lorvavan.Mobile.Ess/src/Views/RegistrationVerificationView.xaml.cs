/*
 * Registration verification page that ties its lifecycle to the bound view model and blocks
 * backward navigation: appearing runs the loaded command and then focuses the email entry, and
 * disappearing runs the unloaded command.
 */
using System.Threading.Tasks;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationVerificationView : ContentPage, IEssUserPage
    {
        // Fields
        private readonly RegistrationVerificationViewModel viewModel;

        // Constructors
        public RegistrationVerificationView()
        {
            InitializeComponent();

            // Read after InitializeComponent so the XAML-assigned context is present; the as-cast
            // gives null instead of throwing on another type.
            viewModel = BindingContext as RegistrationVerificationViewModel;

            NavigationPage.SetHasBackButton(this, false);
        }

        // Methods
        private async void FocusEmailEntry()
        {
            // Focus comes about 100 ms later, after OnAppearing has returned, since that call is
            // not awaited.
            await Task.Delay(100);
            EmailEntry.Focus();
        }

        // Protected Methods
        protected override void OnAppearing()
        {
            // The view model or its command may be absent, so both are null-checked.
            viewModel?.LoadedCommand?.Execute();

            FocusEmailEntry();
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the hardware back press as handled, so the page is not popped.
            return true;
        }
    }
}
