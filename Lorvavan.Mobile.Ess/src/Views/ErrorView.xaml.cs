/*
 * Shows an error page for a given API connection state. The constructor stores the state and takes
 * its view model from the binding context that the compiled XAML sets. Each time the page appears,
 * the state is handed to the view model's loaded command, and each time it disappears, the
 * unloaded command runs.
 */
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Models.Ui;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorView : ContentPage, IEssUserPage
    {
        private readonly ApiConnectionState apiConnectionState;
        private readonly ErrorViewModel viewModel;

        /// <summary>
        /// Parameterless form defaults to Unknown.
        /// </summary>
        public ErrorView() : this(ApiConnectionState.Unknown)
        {
        }

        public ErrorView(ApiConnectionState connectionState)
        {
            this.apiConnectionState = connectionState;
            this.InitializeComponent();

            // This must come after InitializeComponent, which sets the binding context. If that
            // context is not an ErrorViewModel, this is null and both lifecycle handlers do
            // nothing.
            this.viewModel = this.BindingContext as ErrorViewModel;
        }

        protected override void OnAppearing()
        {
            this.viewModel?.LoadedCommand?.Execute(this.apiConnectionState);
        }
        protected override void OnDisappearing()
        {
            this.viewModel?.UnloadedCommand?.Execute();
        }
    }
}
