/*
 * Refreshes the stored single sign-on flag for the current client. UpdateSsoStatusAsync reads the
 * client guid from preferences and asks the authentication API whether that client uses SSO. It
 * then writes the answer back through the preferences writer. A missing guid key or a failed API
 * call leaves the stored flag as it was and only logs a warning.
 */
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class ClientSsoStatusUpdater : IClientSsoStatusUpdater
	{
		private readonly IAuthenticationApiService authenticationApiService;
		private readonly ILogger logger;
		private readonly IUserPreferencesReaderService userPreferencesReaderService;
		private readonly IUserPreferencesWriterService userPreferencesWriterService;

		public ClientSsoStatusUpdater(IAuthenticationApiService aas, ILogger l, IUserPreferencesReaderService uprs,
			IUserPreferencesWriterService upws)
		{
			authenticationApiService = aas;
			logger = l;
			userPreferencesReaderService = uprs;
			userPreferencesWriterService = upws;
		}

		public async Task UpdateSsoStatusAsync()
		{
			logger.LogEmptyTrace();

			// The key is checked first so GetClientGuid is only called when a guid has actually
			// been stored.
			bool hasClientGuidKey = userPreferencesReaderService.CheckHasClientGuidKey();
			if (!hasClientGuidKey)
			{
				logger.LogWarning("ClientsGlobalId key does not exist in preferences");
				return;
			}

			var clientGuid = userPreferencesReaderService.GetClientGuid();

			CommonResponse<bool> isSsoClientResponse = await authenticationApiService.GetClientSsoStatusAsync(clientGuid);
			if (!isSsoClientResponse.IsSuccess())
			{
				logger.LogWarning("API call failed");
				return;
			}

			logger.LogDebug($"Setting {"IsSsoClient"} key to {isSsoClientResponse.Payload}");
			// Payload is only read after a successful response, so a failed call can never
			// overwrite the stored flag with a default false.
			userPreferencesWriterService.SetIsSsoClient(isSsoClientResponse.Payload);
		}
	}
}
