/*
 * Hooks the Xamarin.Forms app lifecycle to RuntimeEssBootstrapper, with construction, start,
 * sleep, resume and app-link events each forwarded to a matching bootstrapper call. The logger is
 * resolved only in OnStart, so earlier logging calls do nothing. Unobserved task exceptions are
 * routed to fatal logging.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Ess.Initialization;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess
{
	[SuppressMessage("Microsoft.Performance", "CA1810")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EssApp
	{
		private ILogger logger;

		/// <summary>
		/// Null when the current application is not an EssApp.
		/// </summary>
		public static EssApp Instance => EssApp.Current as EssApp;

		public EssApp()
		{
			InitializeComponent();
			RuntimeEssBootstrapper.ExecuteConstructorSteps();
			TaskScheduler.UnobservedTaskException += (s, e) =>
			{
				// Marking the exception observed stops the runtime from escalating it further.
				e.SetObserved();
				OnUnhandledException(e.Exception);
			};

		}

		public TabbedPage GetTabbedPage() => MainPage as TabbedPage;

		/// <summary>
		/// Returns null when the main page is not a tabbed page or its current tab is not a
		/// navigation page.
		/// </summary>
		public NavigationPage GetNavigationPage()
		{
			var mainTabbedPage = GetTabbedPage();

			if (mainTabbedPage == null) return null;

			return mainTabbedPage.CurrentPage as NavigationPage;
		}
	

		protected override void OnStart()
		{
			RuntimeEssBootstrapper.ExecuteStartupSteps();
			logger = IocAdapter.SafeGet<ILogger>();
			logger?.LogTrace("End of method");
		}

		protected override void OnSleep()
		{
			logger?.LogEmptyTrace();
			RuntimeEssBootstrapper.ExecuteSuspendSteps(this);
		}

		protected override void OnResume()
		{
			logger?.LogEmptyTrace();
			RuntimeEssBootstrapper.ExecuteResumeStepsAsync();
		}

		protected override void OnAppLinkRequestReceived(Uri uri)
		{
			RuntimeEssBootstrapper.ExecuteAppLinkRequest(uri);
		}

		public void OnUnhandledException(Exception ex)
		{
			logger?.LogFatal("Unhandled exception!", ex);
		}

	}
}
