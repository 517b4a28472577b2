using System.Threading.Tasks;

using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
	/// <summary>
	/// Writes the PIN and token as secure entries; no null substitution is done, unlike the user
	/// password.
	/// </summary>
	public class LorvavanTokenPreferencesWriterService : ILorvavanTokenPreferencesWriterService
	{
		private readonly IPreferencesWriter preferencesWriter;
		private readonly ISecurePreferencesWriter securePreferencesWriter;

		public LorvavanTokenPreferencesWriterService(IPreferencesWriter pw, ISecurePreferencesWriter spw)
		{
			preferencesWriter = pw;
			securePreferencesWriter = spw;
		}

		public Task SetPinAsync(string pin)
		{
			return securePreferencesWriter.SetKeyAsync("Pin", pin);
		}

		public Task SetTokenAsync(string token)
		{
			return securePreferencesWriter.SetKeyAsync("Token", token);
		}
	}
}
