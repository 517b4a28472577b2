/*
 * Shows a Xamarin.Forms page that runs its view model's loaded command each time it appears. It
 * also takes over the hardware back button to ask whether to exit, and ends the process if the
 * user says yes.
 */
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OldVersionView : ContentPage, IEssUserPage
    {
        private readonly OldVersionViewModel viewModel;

        public OldVersionView()
        {
            InitializeComponent();
            // The XAML compiled in InitializeComponent must set BindingContext to an
            // OldVersionViewModel, or the as cast leaves this null.
            viewModel = BindingContext as OldVersionViewModel;
        }

        protected override void OnAppearing()
        {
            viewModel.LoadedCommand?.Execute();
        }

        protected override bool OnBackButtonPressed()
        {
            // The prompt is queued on the main thread and not awaited here, so the handler returns
            // at once.
            Device.BeginInvokeOnMainThread(async () =>
            {
                IDialogService dialogService = IocAdapter.Get<IDialogService>();

                var response = await  dialogService.ShowMessage(StringResources.Generic_ExitPromptMessage, StringResources.Generic_Exit, StringResources.Generic_Yes, StringResources.Generic_No);

                if (response)
                    IocAdapter.Get<IProcessKiller>().Kill();
            });

            // Returning true cancels the default back navigation whatever the user answers, so the
            // page stays unless the process is killed.
            return true;
        }
    }
}
