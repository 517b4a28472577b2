/*
 * Redirects the shared rest client to another host, and ignores a null or empty hostname so the
 * previously set base URL stays in use.
 */
namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public class HostnameUpdater : IHostnameUpdater
    {
        private readonly ILorvavanRestClient restClient;

        public HostnameUpdater(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        public void UpdateHostname(string hostname)
        {
            if (string.IsNullOrEmpty(hostname))
                return;

            restClient.SetBaseUrl(hostname);
        }
    }
}
