/*
 * Removes the stored PIN and token from secure preferences, one key each, and returns the bool
 * that ClearKey gives for that key. The "Pin" and "Token" names match those the reader and writer
 * services use.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
	public class LorvavanTokenPreferencesDeleterService : ILorvavanTokenPreferencesDeleterService
	{
		private readonly ISecurePreferencesWriter securePreferencesWriter;

		public LorvavanTokenPreferencesDeleterService(ISecurePreferencesWriter spw)
		{
			securePreferencesWriter = spw;
		}

		public bool DeletePin()
		{
			bool isPinCleared = securePreferencesWriter.ClearKey("Pin");
			return isPinCleared;
		}

		public bool DeleteToken()
		{
			bool isTokenCleared = securePreferencesWriter.ClearKey("Token");
			return isTokenCleared;
		}
	}
}
