/*
 * Runs the database startup sequence that subclasses implement. Existence is checked before
 * CreateDatabase runs, so seed data is written only on first creation, while UpgradeDatabase runs
 * on every start.
 */
namespace Lorvavan.Mobile.Bcl.DataAccess
{
    public abstract class DbContextBase
    {
        public abstract void ClearDatabase();
        protected abstract bool DatabaseExists();
        protected abstract void CreateDatabase();
        protected abstract void PopulateDatabase();
        protected abstract void UpgradeDatabase();

        public void InitDb()
        {
            var databaseExists = DatabaseExists();
            CreateDatabase();

            if (!databaseExists)
                PopulateDatabase();

            UpgradeDatabase();
        }
    }
}
