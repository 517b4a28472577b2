/*
 * Picks the view to open after authentication, checking in order. First comes a request stored
 * under "PendingAuthenticatedNavigationRequest", then the navigation service's last request unless
 * it targets the page already shown, and finally the home view. Because of that final default the
 * result is never null.
 */
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Ess.ViewModels;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class InitialAuthenticatedViewRetriever : IInitialAuthenticatedViewRetriever
	{
		private readonly ILogger logger;
		private readonly INavigationRequestRepository navigationRequestRepository;
		private readonly INavigationService navigationService;

		public InitialAuthenticatedViewRetriever(ILogger l, INavigationRequestRepository nrr, INavigationService ns)
		{
			logger = l;
			navigationRequestRepository = nrr;
			navigationService = ns;
		}

		public NavigationRequest GetInitialView()
		{
			logger.LogEmptyTrace();

			NavigationRequest notificationNavigationRequest =
				navigationRequestRepository.GetSingleUseNavigationRequest("PendingAuthenticatedNavigationRequest");

			if (notificationNavigationRequest is not null) return notificationNavigationRequest;

			NavigationRequest lastNavigationRequest = navigationService.GetLastNavigationRequest();

			// A last request for the current page key is skipped, so the app does not navigate
			// again to the page already on screen and lands on home instead.
			if (lastNavigationRequest is not null &&
			    lastNavigationRequest.PageKey != navigationService.CurrentPageKey) return lastNavigationRequest;

			return new NavigationRequest(nameof(HomeViewModel));
		}
	}
}
