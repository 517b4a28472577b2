/*
 * Provides create, read, update and delete access to one sqlite-net table of entity type T through
 * a SqliteDbContext. Every method reads dbContext.Connection, which opens a fresh connection, and
 * disposes it in a using block before returning, so no connection or transaction spans two calls.
 * Results are copied into lists or single values inside the block, because a deferred TableQuery
 * would otherwise run against a closed connection. Overloads taking Func predicates bind to
 * LINQ-to-objects, so they read every row and filter in memory rather than in SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace Lorvavan.Mobile.Bcl.DataAccess.Sqlite
{
    public class SqliteRepository<T> : IQueryableRepository<T>, IRepository<T> where T : class, IEntity, new()
    {
        private readonly SqliteDbContext dbContext;

        public SqliteRepository(SqliteDbContext dbContext)
        {
            this.dbContext = dbContext;
        }

        public int Add(T entity)
        {
            var toReturn = 0;

            using (var connection = dbContext.Connection)
            {
                // sqlite-net's Insert returns the number of rows added and writes an
                // auto-increment key back into the entity.
                toReturn = connection.Insert(entity);
            }

            return toReturn;
        }

        public int AddMany(IEnumerable<T> entities)
        {
            var toReturn = 0;

            using (var connection = dbContext.Connection)
            {
                // InsertAll wraps the inserts in one transaction by default and returns the total
                // number of rows added.
                toReturn = connection.InsertAll(entities);
            }

            return toReturn;
        }

        public int Count()
        {
            var result = 0;
            using (var connection = dbContext.Connection)
            {
                result = connection.Table<T>().Count();
            }

            return result;
        }

        public int Count(Func<T, bool> predicate)
        {
            var result = 0;
            using (var connection = dbContext.Connection)
            {
                // Because the predicate is a Func and not an Expression, this is Enumerable.Count,
                // so every row is loaded before counting.
                result = connection.Table<T>().Count(predicate);
            }

            return result;
        }

        public IEnumerable<T> GetAll()
        {
            var toReturn = new List<T>();

            using (var connection = dbContext.Connection)
            {
                var results = connection.Table<T>();
                // AddRange runs the query here, while the connection is still open.
                toReturn.AddRange(results);
            }

            return toReturn;
        }

        public T GetLast()
        {
            T toReturn;
            using (var connection = dbContext.Connection)
            {
                // The ordering by Id is done in SQL. The result is the row with the highest Id, or
                // null when the table is empty.
                toReturn = connection.Table<T>().OrderByDescending(i => i.Id).FirstOrDefault();
            }

            return toReturn;
        }

        public T Get(int id)
        {
            T toReturn;

            using (var connection = dbContext.Connection)
            {
                // sqlite-net's Get throws when no row has this primary key, rather than returning
                // null.
                toReturn = connection.Get<T>(id);
            }

            return toReturn;
        }

        public bool HasRecords()
        {
            var result = false;

            using (var connection = dbContext.Connection)
            {
                result = connection.Table<T>().Any();
            }

            return result;
        }

        public bool HasRecords(Func<T, bool> predicate)
        {
            var result = false;

            using (var connection = dbContext.Connection)
            {
                result = connection.Table<T>().Any(predicate);
            }

            return result;
        }

        public IEnumerable<T> Find(Func<T, bool> predicate)
        {
            var toReturn = new List<T>();

            using (var connection = dbContext.Connection)
            {
                var results = connection.Table<T>().Where(predicate);
                toReturn.AddRange(results);
            }

            return toReturn;
        }

        public T FindFirst(Func<T, bool> predicate)
        {
            T toReturn;

            using (var connection = dbContext.Connection)
            {
                // Throws InvalidOperationException when no row matches.
                toReturn = connection.Table<T>().First(predicate);
            }

            return toReturn;
        }

        public T FindFirstOrDefault(Func<T, bool> predicate)
        {
            T toReturn;

            using (var connection = dbContext.Connection)
            {
                toReturn = connection.Table<T>().FirstOrDefault(predicate);
            }

            return toReturn;
        }

        public T FindSingle(Func<T, bool> predicate)
        {
            T toReturn;

            using (var connection = dbContext.Connection)
            {
                // Throws when zero rows or more than one row match. The OrDefault variant below
                // still throws when more than one matches.
                toReturn = connection.Table<T>().Single(predicate);
            }

            return toReturn;
        }

        public T FindSingleOrDefault(Func<T, bool> predicate)
        {
            T toReturn;

            using (var connection = dbContext.Connection)
            {
                toReturn = connection.Table<T>().SingleOrDefault(predicate);
            }

            return toReturn;
        }

        public int Update(T entity)
        {
            var toReturn = 0;

            using (var connection = dbContext.Connection)
            {
                // Matches the row by the entity's primary key and returns the number of rows
                // changed, which is 0 when no row has that key.
                toReturn = connection.Update(entity);
            }

            return toReturn;
        }

        public int UpdateMany(IEnumerable<T> entities)
        {
            var toReturn = 0;
            using (var connection = dbContext.Connection)
            {
                toReturn = connection.UpdateAll(entities);
            }

            return toReturn;
        }

        public int Delete(T entity)
        {
            var toReturn = 0;

            using (var connection = dbContext.Connection)
            {
                toReturn = connection.Delete(entity);
            }

            return toReturn;
        }

        public int Delete(Func<T, bool> predicate)
        {
            // Loads the matching rows in full, then deletes them one by one through DeleteMany,
            // which opens its own connection.
            var entities = Find(predicate);
            return DeleteMany(entities);
        }

        public int DeleteMany(IEnumerable<T> entities)
        {
            var toReturn = 0;

            using (var connection = dbContext.Connection)
            {
                foreach (var entity in entities)
                {
                    // Each Delete removes one row by primary key and returns 1 or 0, so the sum
                    // counts the rows actually removed. No transaction groups these deletes.
                    toReturn += connection.Delete(entity);
                }
            }

            return toReturn;
        }

        public int DeleteAll()
        {
            var toReturn = 0;

            using (var connection = dbContext.Connection)
            {
                // Returns how many rows were removed.
                toReturn = connection.DeleteAll<T>();
            }

            return toReturn;
        }

        public IEnumerable<T> ExecuteCommand(string sql)
        {
            List<T> toReturn = new List<T>();
            using (var connection = dbContext.Connection)
            {
                var command = connection.CreateCommand(sql);
                // ExecuteQuery maps result columns onto T's properties by name, so the SQL has to
                // select columns that match T.
                toReturn = command.ExecuteQuery<T>();
            }

            return toReturn;
        }
    }
}
