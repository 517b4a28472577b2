/*
 * Shows a start page with no navigation bar, and passes its appearing and disappearing on to the
 * view model that its XAML binds, along with the lifecycle event the page was built for.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Models.Ui;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InitialView : ContentPage, IEssUserPage
    {
        readonly AppLifecycleEvent appLifecycleEvent;
        readonly InitialViewModel viewModel;

        /// <summary>
        /// Building the page without arguments treats it as shown at startup.
        /// </summary>
        public InitialView() : this(AppLifecycleEvent.Startup)
        {
        }

        public InitialView(AppLifecycleEvent ale)
        {
            appLifecycleEvent = ale;
            InitializeComponent();
            // This is null when the XAML binds no InitialViewModel, and then both lifecycle
            // handlers do nothing.
            viewModel = BindingContext as InitialViewModel;

            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {
            viewModel?.LoadedCommand?.ExecuteAsync(appLifecycleEvent);
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the back button cannot leave this
            // page.
            return true;
        }
    }
}
