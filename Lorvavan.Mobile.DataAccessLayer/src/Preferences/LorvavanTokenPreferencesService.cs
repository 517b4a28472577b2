/*
 * Combines the token reader, writer and deleter services so that callers can load, save or clear a
 * LorvavanToken as one value.
 */
using System.Threading.Tasks;

using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
	/// <summary>
	/// Persists a LorvavanToken as two separate secure entries, "Pin" and "Token".
	/// </summary>
	public class LorvavanTokenPreferencesService : IAsyncLorvavanPreferencesService<LorvavanToken>
	{
		private readonly ILorvavanTokenPreferencesReaderService preferencesReader;
		private readonly ILorvavanTokenPreferencesWriterService preferencesWriter;
		private readonly ILorvavanTokenPreferencesDeleterService preferencesDeleter;

		public LorvavanTokenPreferencesService(ILorvavanTokenPreferencesReaderService pr, ILorvavanTokenPreferencesWriterService pw, ILorvavanTokenPreferencesDeleterService pd)
		{
			preferencesReader = pr;
			preferencesWriter = pw;
			preferencesDeleter = pd;
		}

		/// <summary>
		/// The pin is read and awaited before the token. The result holds whatever each read
		/// returns, and nothing checks that either value is present.
		/// </summary>
		public async Task<LorvavanToken> GetAsync()
		{
			string pin = await preferencesReader.GetPinAsync();
			string token = await preferencesReader.GetTokenAsync();

			LorvavanToken v = new LorvavanToken
			{
				Pin = pin,
				Token = token
			};
			return v;
		}

		/// <summary>
		/// The pin is written before the token, so if the token write fails, the new pin is stored
		/// beside the old token.
		/// </summary>
		public async Task SetAsync(LorvavanToken value)
		{
			await preferencesWriter.SetPinAsync(value.Pin);
			await preferencesWriter.SetTokenAsync(value.Token);
		}

		public bool Remove()
		{
			// Both deletions run before their results are combined, so the token is still cleared
			// when clearing the pin reports false. The method returns true only when both report
			// true.
			bool isPinRemoved = preferencesDeleter.DeletePin();
			bool isTokenRemoved = preferencesDeleter.DeleteToken();
			return isPinRemoved && isTokenRemoved;
		}
	}
}
