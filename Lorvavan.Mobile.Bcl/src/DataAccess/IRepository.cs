/*
 * Declares the data operations on entities of type T: adding, counting, reading, searching,
 * updating and deleting, either singly or in bulk. The add, update, delete and count methods
 * return an int.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.DataAccess
{
    public interface IRepository<T> where T : IEntity
    {
        int Add(T entity);

        int AddMany(IEnumerable<T> entities);

        int Count();

        /// <summary>
        /// Predicates are Func delegates, not expression trees, so an implementation can only
        /// invoke them on each entity and cannot translate them into a query.
        /// </summary>
        int Count(Func<T, bool> predicate);

        IEnumerable<T> GetAll();

        T Get(int id);

        T GetLast();

        bool HasRecords();

        bool HasRecords(Func<T, bool> predicate);

        IEnumerable<T> Find(Func<T, bool> predicate);

        T FindFirst(Func<T, bool> predicate);

        T FindFirstOrDefault(Func<T, bool> predicate);

        T FindSingle(Func<T, bool> predicate);

        T FindSingleOrDefault(Func<T, bool> predicate);

        int Update(T entity);

        int UpdateMany(IEnumerable<T> entities);

        int Delete(T entity);

        int Delete(Func<T, bool> predicate);

        int DeleteMany(IEnumerable<T> entities);

        int DeleteAll();
    }
}
