namespace Lorvavan.Mobile.Bcl.DataAccess.Versioning
{
    public class DatabaseUpgradeWorkflowExecutor : IDatabaseUpgradeWorkflowExecutor
    {
        private readonly IDatabaseVersionDataService databaseVersionDataService;
        private readonly IUpgradeProcessor upgradeProcessor;

        public DatabaseUpgradeWorkflowExecutor(IDatabaseVersionDataService dvds, IUpgradeProcessor ue)
        {
            databaseVersionDataService = dvds;
            upgradeProcessor = ue;
        }

        /// <summary>
        /// A version is saved only if the processor returns a higher one; a null current version,
        /// on a fresh table, reaches the comparison operators, which dereference it.
        /// </summary>
        public void ProcessUpgrade()
        {
            var currentVersion = databaseVersionDataService.GetCurrentVersion();
            var newVersion = upgradeProcessor.HandleUpgrade(currentVersion);

            if (newVersion > currentVersion)
                databaseVersionDataService.SaveVersion(newVersion);
        }
    }
}
