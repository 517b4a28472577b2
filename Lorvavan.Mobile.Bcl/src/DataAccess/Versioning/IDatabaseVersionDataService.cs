/*
 * Reads the current DatabaseVersion and saves a new one. SaveVersion hands back a DatabaseVersion
 * rather than returning void.
 */
namespace Lorvavan.Mobile.Bcl.DataAccess.Versioning
{
    public interface IDatabaseVersionDataService
    {
        DatabaseVersion SaveVersion(DatabaseVersion version);

        DatabaseVersion GetCurrentVersion();
    }
}
