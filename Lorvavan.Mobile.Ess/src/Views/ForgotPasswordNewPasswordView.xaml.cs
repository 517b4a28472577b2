/*
 * Shows the new-password step of password recovery. The recovery Guid given at construction is
 * passed to the view model's loaded command each time the page appears, and then the first
 * password entry gets focus. Leaving the page runs the unloaded command, and completing the first
 * entry moves focus to the second.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class
        ForgotPasswordNewPasswordView : ContentPage, IEssUserPage
    {
        private readonly Guid                  userPasswordRecoveryGuid;
        private readonly ForgotPasswordNewPasswordViewModel viewModel;

        public
            ForgotPasswordNewPasswordView() : this( Guid.Empty )
        {
        }

        public
            ForgotPasswordNewPasswordView(
                Guid uprg
            )
        {
            userPasswordRecoveryGuid = uprg;
            InitializeComponent();
            // This is read after InitializeComponent builds the XAML content. It is null when the
            // binding context isn't this view model type, which is why the calls below use null
            // checks.
            viewModel = BindingContext as ForgotPasswordNewPasswordViewModel;
        }

        private async void
            FocusPassword1Entry()
        {
            // Because of this await, OnAppearing returns before focus is requested.
            await Task.Delay( 100 );
            password1Entry.Focus();
        }

        protected override void
            OnAppearing()
        {
            viewModel?.LoadedCommand?.Execute( userPasswordRecoveryGuid );
            FocusPassword1Entry();
        }

        protected override void
            OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute();
        }

        private void
            OnPassword1EntryCompleted(
                object    sender,
                EventArgs e
            )
        {
            password2Entry.Focus();
        }
    }
}
