/*
 * Presents connection information as one ConnectionInformation object by combining three narrow
 * services. Get reads both fields through the reader, Set writes each property through the writer,
 * and Remove deletes both keys through the deleter. The three services share no state here; they
 * meet only in the key strings they use against the preferences store.
 */
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class ConnectionInformationPreferencesService : ILorvavanPreferencesService<ConnectionInformation>
    {

        private readonly IConnectionInformationPreferencesReaderService preferencesReader;
        private readonly IConnectionInformationPreferencesWriterService preferencesWriter;
        private readonly IConnectionInformationPreferencesDeleterService preferencesDeleter;

        public ConnectionInformationPreferencesService(IConnectionInformationPreferencesReaderService pr,
            IConnectionInformationPreferencesWriterService pw,
            IConnectionInformationPreferencesDeleterService pd)
        {
            preferencesReader = pr;
            preferencesWriter = pw;
            preferencesDeleter = pd;
        }

        public ConnectionInformation Get()
        {
            string hostname = preferencesReader.GetHostname();
            string portalHost = preferencesReader.GetPortalHost();
            ConnectionInformation connectionInformation = new ConnectionInformation
            {
                Hostname = hostname,
                PortalHost = portalHost
            };

            return connectionInformation;
        }

        /// <summary>
        /// value must not be null, because both of its properties are read before anything is
        /// written; a null value throws at the first line and leaves the store untouched.
        /// </summary>
        public void Set(ConnectionInformation value)
        {
            preferencesWriter.SetHostname(value.Hostname);
            preferencesWriter.SetPortalHost(value.PortalHost);
        }

        public void Remove()
        {
            preferencesDeleter.DeleteHostname();
            preferencesDeleter.DeletePortalHost();
        }
    }
}
