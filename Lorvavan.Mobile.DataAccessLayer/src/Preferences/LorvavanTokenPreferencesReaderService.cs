/*
 * Reads the PIN and token back from secure preferences under the keys "Pin" and "Token", the same
 * names the writer and deleter services use. Each call returns the secure reader's task without
 * awaiting it.
 */
using System.Threading.Tasks;

using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
	public class LorvavanTokenPreferencesReaderService : ILorvavanTokenPreferencesReaderService
	{
		private readonly IPreferencesReader preferencesReader;
		private readonly ISecurePreferencesReader securePreferencesReader;

		public LorvavanTokenPreferencesReaderService(IPreferencesReader pr, ISecurePreferencesReader spr)
		{
			preferencesReader = pr;
			securePreferencesReader = spr;
		}

		public Task<string> GetPinAsync()
		{
			return securePreferencesReader.GetKeyAsync("Pin");
		}

		public Task<string> GetTokenAsync()
		{
			return securePreferencesReader.GetKeyAsync("Token");
		}
	}
}
