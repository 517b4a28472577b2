using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.Networking
{
	/// <summary>
	/// Class implements the APIs for testing for internet connectivity.
	/// </summary>
	public class InternetConnectionTester : IInternetConnectionTester
	{
		#region IInternetConnectionTester implementation

		/// <summary>
		/// Gets the current network state.
		/// </summary>
		/// <returns>The current network state.</returns>
		public NetworkState GetNetworkState()
		{
			// Any access value without a case, such as a future library value, maps to Unknown
			// instead of throwing.
			NetworkAccess networkAccess = Connectivity.NetworkAccess;

			switch (networkAccess)
			{
				case NetworkAccess.None:
					return NetworkState.None;
				case NetworkAccess.Local:
					return NetworkState.Local;
				case NetworkAccess.ConstrainedInternet:
					return NetworkState.ConstrainedInternet;
				case NetworkAccess.Internet:
					return NetworkState.Internet;
				default:
					return NetworkState.Unknown;
			}
		}

		/// <summary>
		/// Checks if the device has access to the internet.
		/// </summary>
		/// <returns>True, if the device has access to the internet, false otherwise.</returns>
		public bool CheckHasInternetAccess()
		{
			NetworkState state = GetNetworkState();
			// Constrained or local-only access counts as no internet access; only full Internet
			// gives true.
			bool hasInternetAccess = state == NetworkState.Internet;

			return hasInternetAccess;
		}

		#endregion
	}
}
