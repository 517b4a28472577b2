/*
 * Two update calls: one takes a server URL, the other a portal host.
 */
namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IApiConnectionUpdater
	{
		void UpdateServerUrl(string serverUrl);

        void UpdatePortalHost(string portalHost);
    }
}
