/*
 * Code-behind for a Xamarin.Forms page derived from AuthenticatedContentPage and marked
 * IEssUserPage; its constructor only loads the compiled XAML.
 */
using Lorvavan.Mobile.Bcl.MvvmLight;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.Messages;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Models.Api.Ess;
using Lorvavan.Mobile.Models.Ess;
using Lorvavan.Mobile.Models.Helpers;
using Lorvavan.Mobile.Models.Ui;
using Lorvavan.Services;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ModifyProfileSettingsView : AuthenticatedContentPage, IEssUserPage
	{
		public ModifyProfileSettingsView()
		{
			// Builds the controls declared in this class's XAML half; their fields are null until
			// it runs.
			InitializeComponent();
		}
	}
}
