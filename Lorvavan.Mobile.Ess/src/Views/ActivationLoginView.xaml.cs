/*
 * Login page for activation, created with optional parameters and handing its lifecycle events to
 * the view model taken from the binding context. The parameters go to the view model's loaded
 * command each time the page appears, and disappearing runs the unloaded command. A hardware back
 * press is swallowed and replaced by an exit prompt.
 */
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivationLoginView : ContentPage, IEssUserPage
    {
        private readonly ActivationLoginViewModelParameters activationLoginViewModelParameters;
        private readonly ActivationLoginViewModel viewModel;

        public ActivationLoginView() : this(null)
        {
        }

        public ActivationLoginView(ActivationLoginViewModelParameters alvmp)
        {
            InitializeComponent();

            // The view model comes from whatever binding context component initialisation set; if
            // that is not this type, the field is null and the command calls below do nothing.
            viewModel = BindingContext as ActivationLoginViewModel;

            // Without supplied parameters, the page defaults to no automatic login.
            activationLoginViewModelParameters = alvmp ?? new ActivationLoginViewModelParameters
            {
                UseAutomaticLogin = false
            };
        }

        protected override void OnAppearing()
        {
            viewModel?.LoadedCommand?.Execute(activationLoginViewModelParameters);
        }

        void OnUsernameCompleted(object sender, System.EventArgs e)
        {
            PasswordEntry.Focus();
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true right away consumes the back press; the prompt runs later on the main
            // thread, so the page stays unless the user confirms.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var dialogService = IocAdapter.Get<IDialogService>();
                var response = await dialogService.ShowMessage(Localization.StringResources.Generic_ExitPromptMessage, Localization.StringResources.Generic_Exit, Localization.StringResources.Generic_Yes, Localization.StringResources.Generic_No);
                // A yes answer ends the process through the registered process killer, and a no
                // answer leaves the page as it was.
                if (response)
                    IocAdapter.Get<IProcessKiller>().Kill();
            });

            return true;
        }
    }
}
