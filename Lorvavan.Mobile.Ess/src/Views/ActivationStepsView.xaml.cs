using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;

namespace Lorvavan.Mobile.Ess.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ActivationStepsView : ContentPage, IEssUserPage
	{
		private readonly ActivationStepsViewModel viewModel = null;

		public ActivationStepsView()
		{
			// Must run first: the BindingContext is only set when the XAML is loaded.
			InitializeComponent();

			// We're binding to the viewmodel through the Locator object in our App.Resources
			this.viewModel = this.BindingContext as ActivationStepsViewModel;
		}

		protected override void OnAppearing()
		{
			// Null-conditional calls skip loading when the Locator supplied no
			// ActivationStepsViewModel.
			this.viewModel?.LoadedCommand?.Execute();
		}

		protected override void OnDisappearing()
		{
			this.viewModel?.UnloadedCommand?.Execute();
		}

		/// <summary>
		/// Returning true marks the back press as handled, so the platform never pops this page.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			// This is unauthenticated view, so the back button
			// pressed event doesn't do anything.

			return true;
		}
	}
}
