/*
 * Takes the view model set as binding context by the compiled XAML and hands the page's appearing
 * and disappearing events to that view model's load and unload commands.
 */
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyPayStatementsIndexView : AuthenticatedContentPage, IEssUserPage
	{
		private readonly MyPayStatementsIndexViewModel viewModel;

		public MyPayStatementsIndexView()
		{
			InitializeComponent();

			// This runs after InitializeComponent, which sets BindingContext; if that context is
			// not this view model type, the field stays null and both lifecycle overrides do
			// nothing.
			this.viewModel = this.BindingContext as MyPayStatementsIndexViewModel;
		}

		protected override void OnAppearing()
		{
			this.viewModel?.LoadedCommand?.Execute(null);
		}

		protected override void OnDisappearing()
		{
			this.viewModel?.UnloadedCommand?.Execute(null);
		}
	}
}
