/*
 * Code-behind for a login page that hands its constructor parameters to the XAML-bound view
 * model's loaded command on each appearance and runs its unloaded command on disappearance. Back
 * presses ask whether to exit and end the process on yes, and finishing the username entry moves
 * focus to the password entry.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginCredentialsView : IEssUserPage
    {
        private readonly LoginCredentialsViewModelParameters loginCredentialsViewModelParameters;
        private readonly LoginCredentialsViewModel viewModel;

        /// <summary>
        /// With this constructor the loaded command receives null parameters.
        /// </summary>
        public LoginCredentialsView()
            : this(null)
        {
        }

        public LoginCredentialsView(LoginCredentialsViewModelParameters lcvmp)
        {
            InitializeComponent();

            // Null if the XAML binding context is another type; the lifecycle handlers then do
            // nothing.
            viewModel = this.BindingContext as LoginCredentialsViewModel;

            loginCredentialsViewModelParameters = lcvmp;

            Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {
            viewModel?.LoadedCommand?.Execute(loginCredentialsViewModelParameters);
        }

        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var dialogService = IocAdapter.Get<IDialogService>();
                var response = await dialogService.ShowMessage(StringResources.Generic_ExitPromptMessage, StringResources.Generic_Exit, StringResources.Generic_Yes, StringResources.Generic_No);

                if (response)
                    IocAdapter.Get<IProcessKiller>().Kill();
            });

            // Returning true cancels default back navigation at once, while the prompt runs
            // afterwards.
            return true;
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute(null);
        }

        private void OnUsernameCompleted(object sender, EventArgs e)
        {
            PasswordEntry.Focus();
        }
    }
}
