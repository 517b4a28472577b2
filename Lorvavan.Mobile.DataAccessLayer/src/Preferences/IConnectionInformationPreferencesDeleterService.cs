/*
 * Declares removal of the stored hostname and the stored portal host, one member for each.
 */
namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IConnectionInformationPreferencesDeleterService
    {
        void DeleteHostname();

        void DeletePortalHost();
    }
}
