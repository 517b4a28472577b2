using System.Collections.Concurrent;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	/// <summary>
	/// One store for the whole app (registered once per container): requests are written by the
	/// app-link and notification handlers and read by the initial view retrievers.
	/// </summary>
	public class NavigationRequestRepository : INavigationRequestRepository
	{
		private readonly ConcurrentDictionary<string, NavigationRequest> navigationRequests =
			new ConcurrentDictionary<string, NavigationRequest>();

		public NavigationRequest GetSingleUseNavigationRequest(string key)
		{
			navigationRequests.TryRemove(key, out NavigationRequest navigationRequest);

			return navigationRequest;
		}

		public void SetNavigationRequest(string key, NavigationRequest request)
		{
			navigationRequests[key] = request;
		}
	}
}
