/*
 * Database context holding a SQLite file path. Each read of Connection opens a new connection that
 * the caller must dispose.
 */
using SQLite;

namespace Lorvavan.Mobile.Bcl.DataAccess.Sqlite
{
    public abstract class SqliteDbContext : DbContextBase
    {
        protected readonly string dbPath;
        public SQLiteConnection Connection => new SQLiteConnection(dbPath, true);

        protected SqliteDbContext(string path)
        {
            dbPath = path;
        }
    }
}
