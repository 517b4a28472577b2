/*
 * Removes the two connection entries, "Hostname" and "PortalHost", from the plain preferences
 * store through the shared writer. It uses the same key strings as the connection reader and
 * writer, so each call clears exactly what the writer stored.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class ConnectionInformationPreferencesDeleterService : IConnectionInformationPreferencesDeleterService
    {

        private readonly IPreferencesWriter preferencesWriter;

        public ConnectionInformationPreferencesDeleterService(IPreferencesWriter pw)
        {
            preferencesWriter = pw;
        }

        public void DeleteHostname()
        {
            preferencesWriter.RemoveKeyIfExists("Hostname");
        }

        public void DeletePortalHost()
        {
            preferencesWriter.RemoveKeyIfExists("PortalHost");
        }
    }
}
