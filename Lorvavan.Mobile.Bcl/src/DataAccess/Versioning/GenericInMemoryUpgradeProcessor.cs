/*
 * Upgrade processor that performs no upgrade steps and returns the given version unchanged.
 */
namespace Lorvavan.Mobile.Bcl.DataAccess.Versioning
{
    public class GenericInMemoryUpgradeProcessor : IUpgradeProcessor
    {
        public DatabaseVersion HandleUpgrade(DatabaseVersion currentVersion)
        {
            return currentVersion;
        }
    }
}
