/*
 * Shows the home page with no way back, and has its view model load each time the page appears.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Converters;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

using XF = Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Views
{
    public partial class HomeView : Controls.AuthenticatedContentPage, IEssUserPage
    {
        readonly HomeViewModel viewModel;

        public HomeView()
        {
            InitializeComponent();

            NavigationPage.SetHasBackButton( this, false );
            // Runs after InitializeComponent so the binding context set in XAML is in place; the
            // field is null if it is not a HomeViewModel.
            this.viewModel = BindingContext as HomeViewModel;
        }

        protected override void OnAppearing()
        {
            viewModel.LoadedCommand.ExecuteAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true cancels the hardware back button.
            return true;
        }
    }
}
