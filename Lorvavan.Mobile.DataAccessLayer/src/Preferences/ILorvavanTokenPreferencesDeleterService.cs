/*
 * Declares removal of the stored PIN and token, each reporting a bool result.
 */
namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface ILorvavanTokenPreferencesDeleterService
    {
        bool DeletePin();

        bool DeleteToken();
    }
}
