using System;
using SQLite;

namespace Lorvavan.Mobile.Bcl.DataAccess.Versioning
{
    /// <summary>
    /// Represents the version of the database. A single database
    /// table should store all the versions that have been installed
    /// for the purpose of determining which version is the current
    /// version of the installed database.
    /// </summary>
    public class DatabaseVersion : IEntity
    {
        /// <summary>
        /// Rows are read back by highest Id, so insert order decides the current version.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Unique stops the same version number being stored twice.
        /// </summary>
        [NotNull, Unique]
        public int Version { get; set; }

        public DatabaseVersion()
        { }

        public DatabaseVersion(int version)
        {
            Version = version;
        }

        /// <summary>
        /// Returns a new instance one higher with Id 0, so it can be saved as a new row.
        /// </summary>
        public static DatabaseVersion operator ++(DatabaseVersion version)
        {
            var clone = version.Version + 1;
            return new DatabaseVersion(clone);
        }

        public static bool operator >(DatabaseVersion leftVersion, DatabaseVersion rightVersion)
        {
            return leftVersion.Version > rightVersion.Version;
        }

        public static bool operator <(DatabaseVersion leftVersion, DatabaseVersion rightVersion)
        {
            return leftVersion.Version < rightVersion.Version;
        }

        public static bool operator >=(DatabaseVersion leftVersion, DatabaseVersion rightVersion)
        {
            return leftVersion.Version >= rightVersion.Version;
        }

        public static bool operator <=(DatabaseVersion leftVersion, DatabaseVersion rightVersion)
        {
            return leftVersion.Version <= rightVersion.Version;
        }

        /// <summary>
        /// Compares Version only and dereferences both sides, so comparing with null throws.
        /// </summary>
        public static bool operator ==(DatabaseVersion leftVersion, DatabaseVersion rightVersion)
        {
            return leftVersion.Version == rightVersion.Version;
        }

        public static bool operator !=(DatabaseVersion leftVersion, DatabaseVersion rightVersion)
        {
            return leftVersion.Version != rightVersion.Version;
        }

        /// <summary>
        /// Hash and equality use Version alone, in keeping with the operators.
        /// </summary>
        public override int GetHashCode()
        {
            return Version.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if(obj == null) return false;

            //instance is not null
            var inputDatabaseVersion = obj as DatabaseVersion;
            if(ReferenceEquals(inputDatabaseVersion, null)) return false;

            //input instance is not null
            return Version == inputDatabaseVersion.Version;
        }
    }
}
