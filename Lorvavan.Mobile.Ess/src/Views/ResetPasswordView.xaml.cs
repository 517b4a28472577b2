/*
 * Password-change page that passes the login name to its view model's loaded command on appearing,
 * signals unload on disappearing, and steps focus through three password entries.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordView : ContentPage, IEssUserPage
    {
        private readonly string loginName;

        private readonly ResetPasswordViewModel _viewModel;

        public ResetPasswordView() : this(string.Empty)
        {

        }

        public ResetPasswordView(string loginName)
        {
            InitializeComponent();

            // The view model comes from the BindingContext set by the XAML; if it isn't a
            // ResetPasswordViewModel this is null and both lifecycle calls do nothing.
            _viewModel = BindingContext as ResetPasswordViewModel;
            this.loginName = loginName;
        }

        private async void FocusOnOldPasswordEntry()
        {
            // OnAppearing doesn't await this, so focus lands about 100 ms later.
            await Task.Delay(100);
            oldPasswordEntry.Focus();
        }

        protected override void OnAppearing()
        {
            _viewModel?.LoadedCommand?.Execute(loginName);

            FocusOnOldPasswordEntry();
        }

        protected override void OnDisappearing()
        {
            _viewModel?.UnloadedCommand?.Execute();
        }

        private void OnEntryCompleted(object sender, EventArgs e)
        {
            // Completing the confirmation entry moves focus nowhere.
            if (sender == oldPasswordEntry)
                newPassword1Entry.Focus();
            else if (sender == newPassword1Entry)
                newPassword2Entry.Focus();
        }
    }
}
