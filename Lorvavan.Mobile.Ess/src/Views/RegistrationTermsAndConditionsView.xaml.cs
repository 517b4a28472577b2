/*
 * Code-behind for a registration terms page that runs its view model's load and unload commands as
 * the page appears and disappears, and stops the user from navigating back.
 */
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationTermsAndConditionsView : ContentPage, IEssUserPage
    {
        private readonly RegistrationTermsAndConditionsViewModel viewModel;

        public RegistrationTermsAndConditionsView()
        {
            InitializeComponent();

            // The binding context comes from the XAML. If it is of another type, the field stays
            // null and the lifecycle calls are skipped.
            viewModel = BindingContext as RegistrationTermsAndConditionsViewModel;

            NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {
            viewModel?.LoadedCommand?.ExecuteAsync();
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the hardware back press as handled, so it cannot leave the
            // page.
            return true;
        }
    }
}
