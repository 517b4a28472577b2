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
        /// A version is saved if the processor returns a higher one, or if there is no current
        /// version yet, as on a fresh table.
        /// </summary>
        public void ProcessUpgrade()
        {
            var currentVersion = databaseVersionDataService.GetCurrentVersion();
            var newVersion = upgradeProcessor.HandleUpgrade(currentVersion);

            if (ReferenceEquals(currentVersion, null) || newVersion > currentVersion)
                databaseVersionDataService.SaveVersion(newVersion);
        }
    }
}
