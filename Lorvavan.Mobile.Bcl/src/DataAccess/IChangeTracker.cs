/*
 * Tracks items of type T against an original set given to Initialize. Added, updated and deleted
 * items are kept in separate read-only collections, and HasChanges reports on them. Reset and
 * SyncChanges act on that tracked state.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.DataAccess
{
    public interface IChangeTracker<T>
    {
        IReadOnlyCollection<T> OriginalItems { get; }

        IReadOnlyCollection<T> AddedItems { get; }

        IReadOnlyCollection<T> UpdatedItems { get; }

        IReadOnlyCollection<T> DeletedItems { get; }

        bool HasChanges { get; }

        void Initialize(IEnumerable<T> originals);

        void AddNewItem(T newItem);

        void UpdateExistingItem(T updatedItem);

        void DeleteExistingItem(T deletedItem);

        void Reset();

        void SyncChanges();
    }
}
