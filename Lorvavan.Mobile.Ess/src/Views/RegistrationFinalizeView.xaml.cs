/*
 * Page shown to finish registration. It takes its view model from the binding context after
 * InitializeComponent, hides the navigation back button and swallows back presses, so the user can
 * only leave through the page itself.
 */
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationFinalizeView : ContentPage, IEssUserPage
    {
        readonly RegistrationFinalizeViewModel viewModel;

        public RegistrationFinalizeView()
        {
            InitializeComponent();

            // The as-cast yields null for any other context type, and the null-conditional calls
            // below then do nothing.
            viewModel = BindingContext as RegistrationFinalizeViewModel;

            Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {
            // The task is not awaited, so the page appears while loading runs.
            viewModel?.LoadedCommand?.ExecuteAsync();
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press handled.
            return true;
        }
    }
}
