/*
 * Declares reads of the stored hostname and portal host, each returned as a string.
 */
namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IConnectionInformationPreferencesReaderService
    {
        string GetHostname();

        string GetPortalHost();
    }
}
