/*
 * Forwards the page's appearing and disappearing events to its view model's loaded and unloaded
 * commands, and blocks the hardware back button.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Behaviors;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivationSuccessView : ContentPage, IEssUserPage
    {
        #region Private Data Members

        private readonly ActivationSuccessViewModel viewModel;

        #endregion Private Data Members

        #region Constructors

        public ActivationSuccessView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which applies the XAML binding context; any other
            // context type leaves this null, so the lifecycle hooks do nothing.
            this.viewModel = this.BindingContext as ActivationSuccessViewModel;
        }

        #endregion Constructors

        #region Overrides of Page

        protected override void OnAppearing()
        {
            this.viewModel?.LoadedCommand?.Execute();
        }

        protected override void OnDisappearing()
        {
            this.viewModel?.UnloadedCommand?.Execute();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so it cannot leave this page.
            return true;
        }

        #endregion Overrides of Page
    }
}
