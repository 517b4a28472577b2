/*
 * Builds sample LorvavanToken objects. Pin is the seed times 1234 as text, so seed 2 gives "2468",
 * and Token is a new Guid string on each call.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Models.PreferenceModelFactories
{
	public static class LorvavanTokenFactory
	{
		public static LorvavanToken GetLorvavanToken(int seed)
		{
			return new LorvavanToken
			{
				Pin = (seed * 1234).ToString(),
				Token = Guid.NewGuid().ToString()
			};
		}

		/// <summary>
		/// Yields seeds 1 through count.
		/// </summary>
		public static IEnumerable<LorvavanToken> GetLorvavanTokens(int count)
		{
			for (int i = 0; i < count; i++)
				yield return GetLorvavanToken(i + 1);
		}
	}
}
