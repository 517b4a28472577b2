/*
 * Adds a sequence to an ObservableCollection one item at a time, so CollectionChanged fires once
 * per item. An empty sequence does nothing, and a null sequence throws NullReferenceException.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lorvavan.Mobile.Bcl.Xamarin.Collections {

    /// <summary>
    /// https://stackoverflow.com/questions/670577/observablecollection-doesnt-support-addrange-method-so-i-get-notified-for-each
    /// </summary>
    public static class ObservableCollectionExtensions {

        public static void AddRange<T>(this ObservableCollection<T> observableCollection, IEnumerable<T> newItems) {
            foreach (var item in newItems) {
                observableCollection.Add(item);
            }
        }
    }
}
