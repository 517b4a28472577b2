/*
 * Code-behind for a login page with no back button that passes its constructor parameters to the
 * view model's loaded command each time it appears, then focuses the PIN entry. A hardware back
 * press asks whether to exit and kills the process on yes.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Localization;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Views
{
	public partial class LoginTokenView : ContentPage, IEssUserPage
	{
		private readonly LoginTokenViewModel viewModel;
		private readonly LoginTokenViewModelParameters loginTokenViewModelParameters;

		public LoginTokenView() : this(null)
		{ }

		public LoginTokenView(LoginTokenViewModelParameters ltvmp)
		{
			InitializeComponent();
			// Read after InitializeComponent so a BindingContext declared in the XAML is present;
			// null when it is not a LoginTokenViewModel, hence the ?. calls below.
			viewModel = BindingContext as LoginTokenViewModel;
			loginTokenViewModelParameters = ltvmp;

			NavigationPage.SetHasBackButton(this, false);
		}

		private async void FocusPinEntry()
		{
			//Give it a little time to process
			await Task.Delay(100);

			PinEntry.Focus();
		}

		protected override void OnAppearing()
		{
			// Not awaited, so focusing starts while loading may still run.
			viewModel?.LoadedCommand?.ExecuteAsync(loginTokenViewModelParameters);
			FocusPinEntry();
		}

		protected override void OnDisappearing()
		{
			viewModel?.UnloadedCommand?.Execute(null);
		}

		protected override bool OnBackButtonPressed()
		{
			Device.BeginInvokeOnMainThread(async () =>
			{
				IDialogService dialogService = IocAdapter.Get<IDialogService>();
				bool response = await dialogService.ShowMessage(StringResources.Generic_ExitPromptMessage, StringResources.Generic_Exit, StringResources.Generic_Yes, StringResources.Generic_No);
				if (response)
					IocAdapter.Get<IProcessKiller>().Kill();
			});

			// Returning true cancels default back navigation.
			return true;
		}
	}
}
