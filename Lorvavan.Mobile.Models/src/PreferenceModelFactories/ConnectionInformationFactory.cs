/*
 * Builds sample ConnectionInformation objects whose strings embed the seed, so seed 3 gives
 * Hostname "hostname3".
 */
using System.Collections.Generic;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Models.PreferenceModelFactories
{
	public static class ConnectionInformationFactory
	{
		public static ConnectionInformation GetConnectionInformation(int seed)
		{
			return new ConnectionInformation
			{
				Hostname = $"hostname{seed}",
				PortalHost = $"PortalHost{seed}"
			};
		}

		/// <summary>
		/// Yields seeds 1 through count; a count of zero or less yields nothing.
		/// </summary>
		public static IEnumerable<ConnectionInformation> GetConnectionInformations(int count)
		{
			for (int i = 0; i < count; i++)
				yield return GetConnectionInformation(i + 1);
		}
	}
}
