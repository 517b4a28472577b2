/*
 * Takes the current DatabaseVersion and returns a DatabaseVersion, so one result can be passed on
 * as the next current version or saved.
 */
namespace Lorvavan.Mobile.Bcl.DataAccess.Versioning
{
    public interface IUpgradeProcessor
    {
        DatabaseVersion HandleUpgrade(DatabaseVersion currentVersion);
    }
}
