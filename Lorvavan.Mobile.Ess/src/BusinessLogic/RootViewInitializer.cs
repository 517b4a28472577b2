using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Ess.Views;
using Lorvavan.Mobile.Models.Ui;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	/// <summary>
	/// Builds the root the app expects (EssApp.GetNavigationPage): a TabbedPage whose current page
	/// is a NavigationPage, which the navigation service then wraps. The stack starts at the
	/// initial view, which picks the first real screen.
	/// </summary>
	public class RootViewInitializer : IRootViewInitializer
	{
		private readonly ILogger logger;
		private readonly INavigationService navigationService;

		public RootViewInitializer(ILogger l, INavigationService ns)
		{
			logger = l;
			navigationService = ns;
		}

		public void SetRootView(AppLifecycleEvent appLifecycleEvent)
		{
			logger.LogTrace($"{nameof(appLifecycleEvent)}: {appLifecycleEvent}");

			var navigationPage = new NavigationPage(new InitialView(appLifecycleEvent));
			var tabbedPage = new TabbedPage();
			tabbedPage.Children.Add(navigationPage);
			tabbedPage.CurrentPage = navigationPage;

			// The main page is set first, so the bar colours applied when the navigation service
			// is initialized find the new navigation page.
			EssApp.Instance.MainPage = tabbedPage;

			((NavigationService)navigationService).Initialize(navigationPage);
		}
	}
}
