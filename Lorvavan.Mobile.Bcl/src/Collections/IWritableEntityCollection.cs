/*
 * Lets callers add a keyed item either as one key-value pair or as a separate key and item.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.Collections
{
    public interface IWritableEntityCollection<TKey, TValue>
    {
        void Add(KeyValuePair<TKey, TValue> keyValuePair);

        void Add(TKey key, TValue item);
    }
}
