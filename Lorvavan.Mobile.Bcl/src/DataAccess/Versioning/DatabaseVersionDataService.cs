/*
 * Stores and reads database version rows through a repository. Each save inserts a new row, and
 * the current version is the row with the highest Id.
 */
using System;

namespace Lorvavan.Mobile.Bcl.DataAccess.Versioning
{
    public class DatabaseVersionDataService : IDatabaseVersionDataService
    {
        private readonly IRepository<DatabaseVersion> databaseVersionRepository; 
         
        public DatabaseVersionDataService(IRepository<DatabaseVersion> dvr)
        {
            databaseVersionRepository = dvr;
        }

        public DatabaseVersion SaveVersion(DatabaseVersion version)
        {
            // Only versions with no Id yet are accepted, because saving always inserts a new row
            // rather than updating an existing one.
            if(version.Id > 0) throw new ArgumentException($"{nameof(version)} has an ID of {version.Id}", nameof(version));
            databaseVersionRepository.Add(version);
            return version;
        }
 
        public DatabaseVersion GetCurrentVersion()
        {
            return databaseVersionRepository.GetLast();
        }
    }
}
