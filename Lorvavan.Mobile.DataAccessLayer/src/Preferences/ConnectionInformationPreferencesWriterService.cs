/*
 * Writes the host name and portal host strings under "Hostname" and "PortalHost" in the plain
 * preferences store, passing each value to SetKey unchanged. The connection reader and deleter
 * address these same keys.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class ConnectionInformationPreferencesWriterService : IConnectionInformationPreferencesWriterService
    {

        private readonly IPreferencesWriter preferencesWriter;
        public ConnectionInformationPreferencesWriterService(IPreferencesWriter pw)
        {
            preferencesWriter = pw;
        }

        public void SetHostname(string hostname)
        {
            preferencesWriter.SetKey("Hostname", hostname);
        }

        public void SetPortalHost(string portalHost)
        {
            preferencesWriter.SetKey("PortalHost", portalHost);
        }
    }
}
