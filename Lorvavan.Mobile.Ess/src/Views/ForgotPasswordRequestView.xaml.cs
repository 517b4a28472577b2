/*
 * Code-behind for a Xamarin.Forms page that takes its view model from the XAML binding context,
 * runs the view model's loaded command and focuses the email entry on appearing, and runs its
 * unloaded command on disappearing.
 */
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using Lorvavan.Mobile.Ess.PageTypes;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordRequestView : ContentPage, IEssUserPage
    {
        private readonly ForgotPasswordRequestViewModel viewModel;

        public ForgotPasswordRequestView()
        {
            InitializeComponent();

            // The cast gives null for a missing or other-typed context, so the null-conditional
            // calls below then do nothing.
            this.viewModel = (this.BindingContext as ForgotPasswordRequestViewModel);
        }

        private async void FocusUsernameEntry()
        {
            // The method is async void, so OnAppearing returns without waiting for this delay.
            await Task.Delay(100);
            this.emailEntry.Focus();
        }

        protected override void OnAppearing()
        {
            this.viewModel?.LoadedCommand?.Execute(null);
            FocusUsernameEntry();
        }

        protected override void OnDisappearing()
        {
            this.viewModel?.UnloadedCommand?.Execute(null);
        }
    }
}
