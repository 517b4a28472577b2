/*
 * Confirmation page shown after a password reset request. When it appears, it passes the email
 * address to its view model's loaded command, and when it disappears, it runs the unloaded
 * command. Both the toolbar back button and the hardware back button are suppressed.
 */
using System.Runtime.CompilerServices;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.UI.Views;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordRequestConfirmationView : ContentPage, IEssUserPage
    {
        readonly string emailAddress;
        readonly ForgotPasswordRequestConfirmationViewModel viewModel;

        /// <summary>
        /// Chains with an empty address, so LoadedCommand receives an empty string.
        /// </summary>
        public ForgotPasswordRequestConfirmationView() : this(string.Empty)
        {
        }

        public ForgotPasswordRequestConfirmationView(string email)
        {
            emailAddress = email;
            InitializeComponent();
            // Read after InitializeComponent, which sets BindingContext from the XAML; a missing
            // or other-typed context leaves this null, and the null-conditional calls below then
            // do nothing.
            viewModel = BindingContext as ForgotPasswordRequestConfirmationViewModel;
            NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {
            viewModel?.LoadedCommand?.Execute(emailAddress);
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so the page stays open.
            return true;
        }
    }
}
