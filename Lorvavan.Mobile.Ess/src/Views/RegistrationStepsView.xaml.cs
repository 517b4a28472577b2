/*
 * Registration steps page that takes its view model from the binding context set in XAML, runs its
 * loaded and unloaded commands as the page appears and disappears, and blocks both ways of going
 * back.
 */
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class RegistrationStepsView : ContentPage, IEssUserPage
	{
        private readonly RegistrationStepsViewModel viewModel;

		public RegistrationStepsView ()
		{
			InitializeComponent ();
            // Null when the XAML sets no context of this type, so the calls below then do nothing.
            viewModel = BindingContext as RegistrationStepsViewModel;
            NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {
            viewModel?.LoadedCommand?.Execute();
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute();
        }

        protected override bool OnBackButtonPressed()
        {
            // True marks the hardware back press as handled, so the page stays open.
            return true;
        }
    }
}
