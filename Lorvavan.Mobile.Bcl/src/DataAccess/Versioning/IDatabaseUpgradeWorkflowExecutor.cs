/*
 * Declares one parameterless, void entry point for running a database upgrade.
 */
namespace Lorvavan.Mobile.Bcl.DataAccess.Versioning
{
    public interface IDatabaseUpgradeWorkflowExecutor
    {
        void ProcessUpgrade();
    }
}
