/*
 * Runs a raw SQL string and yields its results typed as entities that carry an integer Id.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.DataAccess
{
    public interface IQueryableRepository<T> where T : IEntity
    {
        IEnumerable<T> ExecuteCommand(string sql);
    }
}
