using System.Collections.Generic;
using System.Linq;

namespace Lorvavan.Mobile.Bcl.DataAccess.InMemory
{
	/// <summary>
	/// <para><b>In memory database.</b></para>
	/// </summary>
	public abstract class InMemoryDbContext : DbContextBase
	{
		/// <summary>
		/// Ids count per entity type, starting at 1, and are never reused after deletes; only
		/// ClearDatabase resets them.
		/// </summary>
		readonly Dictionary<System.Type, int> lastInsertedIds;
		readonly List<IEntity> tables;

		/// <summary>
		/// <para><b>Constructor.</b></para>
		/// </summary>
		protected InMemoryDbContext()
		{
			lastInsertedIds = new Dictionary<System.Type, int>();
			tables = new List<IEntity>();
		}

		/// <summary>
		/// <para><b>Increments the next id.</b></para>
		/// </summary>
		/// <typeparam name="T">Entity type.</typeparam>
		/// <returns>The next id.</returns>
		int IncrementId<T>()
			where T : IEntity
		{
			// The first insert of a type seeds its counter at 0, so it gets id 1.
			if (!lastInsertedIds.ContainsKey(typeof(T)))
				lastInsertedIds[typeof(T)] = 0;

			lastInsertedIds[typeof(T)] += 1;

			return lastInsertedIds[typeof(T)];
		}

		/// <summary>
		/// <para><b>Clears the database.</b></para>
		/// </summary>
		public override void ClearDatabase()
		{
			// Clearing the id counters too makes the next insert of each type start again at 1.
			tables.Clear();
			lastInsertedIds.Clear();
		}

		/// <summary>
		/// <para><b>Database exists?</b></para>
		/// </summary>
		/// <returns>Database exists flag.</returns>
		protected override bool DatabaseExists()
		{
			// Database exists until we clear it.
			// As such, if our list of entities has at least one table, 
			// let's say we know it's created.
			var dbExists = tables.Any();
			// The database counts as existing only while it holds at least one entity, so it reads
			// as missing right after ClearDatabase or once every entity is deleted.
			return dbExists;
		}

		/// <summary>
		/// <para><b>Creates the database.</b></para>
		/// </summary>
		protected override void CreateDatabase()
		{
			// The database never has to be created.
			// This is merely a mock database.
		}

		/// <summary>
		/// <para><b>Upgrades the database.</b></para>
		/// </summary>
		protected override void UpgradeDatabase()
		{
			// The database never has to be upgraded.
			// This is merely a mock database.
		}

		/// <summary>
		/// <para><b>Insert the specified entity.</b></para>
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entity">Entity.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public int Insert<T>(T entity)
			where T : IEntity
		{
			// Any id already set on the entity is overwritten with the next one for T.
			entity.Id = IncrementId<T>();
			tables.Add(entity);

			return 1;
		}

		/// <summary>
		/// <para><b>Insert the specified entities.</b></para>
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entities">Entities.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public int Insert<T>(IEnumerable<T> entities)
			where T : IEntity
		{
			// Set the ids
			foreach (T entity in entities)
				entity.Id = IncrementId<T>();

			// Store our entities
			tables.AddRange((IEnumerable<IEntity>)entities);

			// The sequence is enumerated three times in this method, so a lazily built sequence
			// may produce different objects each time and lose the assigned ids; pass a list.
			return entities.Count();
		}

		/// <summary>
		/// <para><b>Get the specified id.</b></para>
		/// </summary>
		/// <returns>The get.</returns>
		/// <param name="id">Identifier.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T Get<T>(int id)
			where T : IEntity
		{
			// OfType<T> matches the runtime type, so a subclass of T is found here too; ids are
			// only unique per exact type given to Insert.
			return Table<T>().FirstOrDefault(ent => ent.Id == id);
		}

		/// <summary>
		/// <para><b>Table of specified type.</b></para>
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public System.Linq.IQueryable<T> Table<T>()
			where T : IEntity
		{
			// Queries run in memory over the live list, so results see later inserts and deletes
			// when enumerated.
			return tables.OfType<T>().AsQueryable();
		}

		/// <summary>
		/// <para><b>Update the specified entity.</b></para>
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entity">Entity.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public int Update<T>(T entity)
			where T : IEntity
		{
			var oldEntity = Get<T>(entity.Id);
			if (oldEntity == null)
				return 0;

			// Replace the entity with the new one.
			int entityIndex  = tables.IndexOf(oldEntity);
			// The stored reference is swapped for the given one, so the list keeps the caller's
			// object from now on.
			tables[entityIndex] = entity;

			return 1;
		}

		/// <summary>
		/// <para><b>Update the specified entities.</b></para>
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entities">Entities.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public int Update<T>(IEnumerable<T> entities)
			where T : IEntity
		{
			int rowsAffected = 0;
			
			foreach (var ent in entities)
				rowsAffected += Update(ent);
			
			return rowsAffected;			
		}
		
		/// <summary>
		/// <para><b>Delete the specified entity.</b></para>
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entity">Entity.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public int Delete<T>(T entity)
			where T : IEntity
		{
			var oldEntity = Get<T>(entity.Id);
			
			// Removes the stored object found by id, which may differ from the one passed; a
			// missing id gives null and 0 rows.
			bool removed = tables.Remove(oldEntity);
			return removed ? 1 : 0;
		}

		/// <summary>
		/// <para><b>Deletes the entities.</b></para>
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entities">Entities.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public int DeleteMany<T>(IEnumerable<T> entities)
			where T : IEntity
		{
			int rowsAffected = 0;
			// A copy is taken first so a caller passing a live query over the tables doesn't
			// modify the list while enumerating it.
			foreach (var ent in entities.ToList())
			{
				// Removal here uses the entity's equality, not its id, so only the stored objects
				// themselves, or equal ones, are removed.
				bool removed = tables.Remove(ent);
				rowsAffected += removed ? 1 : 0;
			}
			return rowsAffected;
		}

		/// <summary>
		/// <para><b>Delete all.</b></para>
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public int DeleteAll<T>()
			where T : IEntity
		{
			var entities = tables.OfType<T>().ToList();
			return DeleteMany(entities);
		}
	}
}
