/*
 * Tracks pending additions, updates and deletions of items against a baseline set, keying every
 * item by its GetHashCode value. Initialize, called directly or through the list constructor, must
 * run before any change method, because each one reads the baseline dictionary, which stays null
 * until then. The change methods move a key between the pending dictionaries, so deleting cancels
 * a pending add or update and re-adding cancels a pending delete. SyncChanges folds the pending
 * sets into the baseline, and Reset drops them without touching the baseline.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvavan.Mobile.Bcl.Extensions;

namespace Lorvavan.Mobile.Bcl.DataAccess
{
    public class ChangeTracker<T> : IChangeTracker<T>
    {
        /// <summary>
        /// Not readonly because Initialize replaces the whole baseline, which lets a tracker be
        /// re-based on a new set of items.
        /// </summary>
        private IDictionary<int, T> originalItemsDictionary;
        private readonly IDictionary<int, T> addedItemsDictionary;
        private readonly IDictionary<int, T> updatedItemsDictionary;
        private readonly IDictionary<int, T> deletedItemsDictionary;

        /// <summary>
        /// Each of these properties builds a new list on every read, so callers get a snapshot that
        /// later tracking does not change.
        /// </summary>
        public IReadOnlyCollection<T> OriginalItems => originalItemsDictionary.Values.ToList();
        public IReadOnlyCollection<T> AddedItems => addedItemsDictionary.Values.ToList();
        public IReadOnlyCollection<T> UpdatedItems => updatedItemsDictionary.Values.ToList();
        public IReadOnlyCollection<T> DeletedItems => deletedItemsDictionary.Values.ToList();
        public bool HasChanges =>
            (addedItemsDictionary.Any() || updatedItemsDictionary.Any()) ||
            deletedItemsDictionary.Any();

        public ChangeTracker()
        {
            addedItemsDictionary = new Dictionary<int, T>();
            updatedItemsDictionary = new Dictionary<int, T>();
            deletedItemsDictionary = new Dictionary<int, T>();
        }

        public ChangeTracker(IEnumerable<T> originals) : this()
        {
            Initialize(originals);
        }

        private static void RemoveIfExists(IDictionary<int, T> dictionary, int key)
        {
            if (dictionary.ContainsKey(key))
                dictionary.Remove(key);
        }

        public void Initialize(IEnumerable<T> originals)
        {
            // Two originals with equal hash codes make ToDictionary throw ArgumentException.
            var originalsDictionary = originals
                .ToDictionary(o => o.GetHashCode(), o => o);

            originalItemsDictionary = new Dictionary<int, T>(originalsDictionary);
        }

        public void AddNewItem(T newItem)
        {
            var hashCode = newItem.GetHashCode();
            var existsInOriginal = originalItemsDictionary.ContainsKey(hashCode);
            var existsInAdded = addedItemsDictionary.ContainsKey(hashCode);

            // Only keys absent from the baseline count as added. Re-adding an original item that
            // was deleted just cancels its pending delete below.
            if (!existsInOriginal && !existsInAdded)
                addedItemsDictionary.Add(hashCode, newItem);

            RemoveIfExists(deletedItemsDictionary, hashCode);
        }

        public void UpdateExistingItem(T updatedItem)
        {
            var hashCode = updatedItem.GetHashCode();
            var existsInOriginal = originalItemsDictionary.ContainsKey(hashCode);
            var existsInUpdated = updatedItemsDictionary.ContainsKey(hashCode);

            // Only baseline keys can be updated, and the first update of a key is kept: a second
            // call for the same key leaves the earlier stored instance in place.
            if (existsInOriginal && !existsInUpdated)
                updatedItemsDictionary.Add(hashCode, updatedItem);

            RemoveIfExists(deletedItemsDictionary, hashCode);
        }

        public void DeleteExistingItem(T deletedItem)
        {
            var hashCode = deletedItem.GetHashCode();
            var existsInOriginal = originalItemsDictionary.ContainsKey(hashCode);
            var existsInDeleted = deletedItemsDictionary.ContainsKey(hashCode);

            if (existsInOriginal && !existsInDeleted)
                deletedItemsDictionary.Add(hashCode, deletedItem);

            // An item that was only pending as added is dropped from the added set and never
            // recorded as deleted, since the baseline never had it.
            RemoveIfExists(addedItemsDictionary, hashCode);
            RemoveIfExists(updatedItemsDictionary, hashCode);
        }

        public void Reset()
        {
            addedItemsDictionary.Clear();
            updatedItemsDictionary.Clear();
            deletedItemsDictionary.Clear();
        }

        /// <summary>
        /// Applies adds, then updates, then removals to the baseline through the dictionary
        /// extensions. Reset then clears the pending sets, so HasChanges turns false.
        /// </summary>
        public void SyncChanges()
        {
            originalItemsDictionary.AddRange(addedItemsDictionary);
            originalItemsDictionary.UpdateRange(updatedItemsDictionary);
            originalItemsDictionary.RemoveRange(deletedItemsDictionary);
            Reset();
        }
    }
}
