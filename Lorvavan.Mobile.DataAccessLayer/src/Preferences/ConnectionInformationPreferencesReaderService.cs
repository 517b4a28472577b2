/*
 * Reads the host name and portal host strings from the plain preferences store by the same keys
 * the writer and deleter use. Each getter returns whatever GetKeyValueOrDefault yields and does
 * not check that the key exists.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class ConnectionInformationPreferencesReaderService : IConnectionInformationPreferencesReaderService
    {

        private readonly IPreferencesReader preferencesReader;

        public ConnectionInformationPreferencesReaderService(IPreferencesReader pr)
        {
            preferencesReader = pr;
        }

        public string GetHostname()
        {
            string hostName = preferencesReader.GetKeyValueOrDefault<string>("Hostname");
            return hostName;
        }

        public string GetPortalHost()
        {
            string portalHost = preferencesReader.GetKeyValueOrDefault<string>("PortalHost");
            return portalHost;
        }
    }
}
