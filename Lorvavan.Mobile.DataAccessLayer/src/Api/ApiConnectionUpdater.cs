/*
 * Pushes new connection settings into the shared rest client. Null or empty values are ignored, so
 * an unset setting keeps the previous base URL or portal host.
 */
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Models.Mappers;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
	public class ApiConnectionUpdater : IApiConnectionUpdater
	{
		private readonly ILorvavanRestClient restClient;
		private readonly ILogger logger;

		public ApiConnectionUpdater(ILorvavanRestClient rc, ILogger l)
		{
			restClient = rc;
			logger = l;
		}

		public void UpdateServerUrl(string serverUrl)
		{
			logger.LogEmptyTrace();
			// An empty value returns before the debug line, so only applied changes are logged.
			if (string.IsNullOrEmpty(serverUrl)) return;
			restClient.SetBaseUrl(serverUrl);
			logger.LogDebug($"Updated BaseUrl to \"{serverUrl}\"");
		}

		public void UpdatePortalHost(string portalHost)
		{
			logger.LogEmptyTrace();
			if (string.IsNullOrEmpty(portalHost)) return;
			restClient.SetPortalHost(portalHost);
			logger.LogDebug($"Updated PortalHost to \"{portalHost}\"");
		}
	}
}
