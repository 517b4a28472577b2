using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvavan.Mobile.Bcl.DataAccess.InMemory
{
	/// <summary>
	/// In memory repository.
	/// </summary>
	public class InMemoryRepository<T> : IRepository<T>
		where T : IEntity
	{
		readonly InMemoryDbContext dbContext;

		/// <summary>
		/// <para><b>Constructor.</b></para>
		/// </summary>
		/// <param name="dbContext">Database context.</param>
		public InMemoryRepository(InMemoryDbContext dbContext)
		{
			this.dbContext = dbContext;
		}

		/// <summary>
		/// Add the specified entity.
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entity">Entity.</param>
		public int Add(T entity)
		{
			return dbContext.Insert(entity);
		}

		/// <summary>
		/// Add the specified entities.
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entities">Entities.</param>
		public int AddMany(IEnumerable<T> entities)
		{
			// Uses the sequence insert of the context, which enumerates entities more than once.
			return dbContext.Insert(entities);
		}

		/// <summary>
		/// Count this instance.
		/// </summary>
		/// <returns>The count.</returns>
		public int Count()
		{
			return dbContext.Table<T>().Count();
		}

		/// <summary>
		/// Count the specified predicate.
		/// </summary>
		/// <returns>The count.</returns>
		/// <param name="predicate">Predicate.</param>
		public int Count(Func<T, bool> predicate)
		{
			// Taking a Func rather than an expression runs the predicate through LINQ to Objects
			// over the in-memory list.
			return dbContext.Table<T>().Count(predicate);
		}

		/// <summary>
		/// Gets the specified entity.
		/// </summary>
		/// <returns>The get.</returns>
		/// <param name="id">Identifier.</param>
		public T Get(int id)
		{
			return dbContext.Get<T>(id);
		}

		/// <summary>
		/// Gets all.
		/// </summary>
		/// <returns>The all.</returns>
		public IEnumerable<T> GetAll()
		{
			// Returns the live query; it is re-evaluated on each enumeration, not a snapshot.
			return dbContext.Table<T>();
		}

		/// <summary>
		/// Gets the last.
		/// </summary>
		/// <returns>The last.</returns>
		public T GetLast()
		{
			// Newest by id, which is the last inserted because ids only grow; null, or default,
			// when the table is empty.
			return dbContext.Table<T>()
				.OrderByDescending(e => e.Id)
				.FirstOrDefault();
		}

		/// <summary>
		/// Determines if we've got records
		/// </summary>
		/// <returns><c>true</c> if we've got records in the table for this entity ; otherwise, <c>false</c>.</returns>
		public bool HasRecords()
		{
			return dbContext.Table<T>().Any();
		}

		/// <summary>
		/// Determines if we've got records
		/// </summary>
		/// <returns><c>true</c> if we've got records in the table for this entity ; otherwise, <c>false</c>.</returns>
		/// <param name="predicate">Predicate.</param>
		public bool HasRecords(Func<T, bool> predicate)
		{
			return dbContext.Table<T>().Any(predicate);
		}

		/// <summary>
		/// Find the specified predicate.
		/// </summary>
		/// <returns>The find.</returns>
		/// <param name="predicate">Predicate.</param>
		public IEnumerable<T> Find(Func<T, bool> predicate)
		{
			return dbContext.Table<T>().Where(predicate);
		}

		/// <summary>
		/// Gets first entity.
		/// </summary>
		/// <returns>The first entity.</returns>
		/// <remarks>Throws exception when no element found.</remarks>
		public T FindFirst(Func<T, bool> predicate)
		{
			// Throws InvalidOperationException when nothing matches.
			return dbContext.Table<T>().First(predicate);
		}

		/// <summary>
		/// Finds the first entity or default if not found.
		/// </summary>
		/// <returns>The first or default.</returns>
		/// <param name="predicate">Predicate.</param>
		public T FindFirstOrDefault(Func<T, bool> predicate)
		{
			return dbContext.Table<T>().FirstOrDefault(predicate);
		}

		/// <summary>
		/// Finds the single entity.
		/// </summary>
		/// <returns>The single.</returns>
		/// <param name="predicate">Predicate.</param>
		/// <remarks>Throws exception when no element or more than one found.</remarks>
		public T FindSingle(Func<T, bool> predicate)
		{
			// Throws when none or more than one entity matches.
			return dbContext.Table<T>().Single(predicate);
		}

		/// <summary>
		/// Finds the single entity or default if not found.
		/// </summary>
		/// <returns>The single or default.</returns>
		/// <param name="predicate">Predicate.</param>
		public T FindSingleOrDefault(Func<T, bool> predicate)
		{
			// Still throws when more than one entity matches; only zero matches give default.
			return dbContext.Table<T>().SingleOrDefault(predicate);
		}

		/// <summary>
		/// Update the specified entity.
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entity">Entity.</param>
		public int Update(T entity)
		{
			return dbContext.Update(entity);
		}

		/// <summary>
		/// Updates the entities.
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entities">Entities.</param>
		public int UpdateMany(IEnumerable<T> entities)
		{
			return dbContext.Update(entities);
		}

		/// <summary>
		/// Deletes the entity.
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entity">Entity.</param>
		public int Delete(T entity)
		{
			return dbContext.Delete(entity);
		}

		/// <summary>
		/// Deletes the entity(ies).
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="predicate">Predicate.</param>
		public int Delete(Func<T, bool> predicate)
		{
			// The matches are copied to a list before deleting, so the query is not enumerated
			// while the table changes.
			var toDelete = Find(predicate).ToList();
			return DeleteMany(toDelete);
		}

		/// <summary>
		/// Deletes the entities.
		/// </summary>
		/// <returns>Rows affected.</returns>
		/// <param name="entities">Entities.</param>
		public int DeleteMany(IEnumerable<T> entities)
		{
			return dbContext.DeleteMany(entities);
		}

		/// <summary>
		/// Deletes all.
		/// </summary>
		/// <returns>Rows affected.</returns>
		public int DeleteAll()
		{
			// Deletes entities whose runtime type is T or a subclass of T.
			return dbContext.DeleteAll<T>();
		}
	}
}
