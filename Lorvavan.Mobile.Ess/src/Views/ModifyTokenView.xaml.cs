/*
 * Page code that takes its view model from the XAML-set binding context, runs its load and unload
 * commands on appear and disappear, focuses the PIN entry after a delay, and blocks back
 * navigation.
 */
using System.Threading.Tasks;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ModifyTokenView : ContentPage, IEssUserPage
	{
		readonly ModifyTokenViewModel viewModel;

		public ModifyTokenView()
		{
			this.InitializeComponent();

			// The cast gives null for any other binding context, so later calls use
			// null-conditional access.
			this.viewModel = this.BindingContext as ModifyTokenViewModel;

			Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
		}

		async void FocusPinEntry()
		{
			// Need to fire this after a period otherwise
			// we get an unexpected layout pass
			await Task.Delay(100);

			this.PinEntry.Focus();
		}

		protected override void OnAppearing()
		{
			this.viewModel?.LoadedCommand?.Execute(null);
			this.FocusPinEntry();
		}

		protected override void OnDisappearing()
		{
			this.viewModel?.UnloadedCommand?.Execute(null);
		}

		protected override bool OnBackButtonPressed()
		{
			// True marks the press handled, so the hardware back button stays on this page.
			return true;
		}
	}
}
