/*
 * Declares writes of the hostname and portal host, each taking a string.
 */
namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IConnectionInformationPreferencesWriterService
    {
        void SetHostname(string hostname);

        void SetPortalHost(string portalHost);
    }
}
