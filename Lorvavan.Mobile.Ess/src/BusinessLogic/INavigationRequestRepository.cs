using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	/// <summary>
	/// Keyed store of navigation requests waiting for a later screen (keys in
	/// Constants.NavigationRequestKeys).
	/// </summary>
	public interface INavigationRequestRepository
	{
		/// <summary>
		/// Returns the request stored under the key and removes it, or null when there is none.
		/// </summary>
		NavigationRequest GetSingleUseNavigationRequest(string key);

		/// <summary>
		/// Stores the request under the key, replacing any request stored there before.
		/// </summary>
		void SetNavigationRequest(string key, NavigationRequest request);
	}
}
