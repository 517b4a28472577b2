using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Lorvavan.Mobile.Bcl.Xamarin.Collections {
    /// <summary>
    /// https://www.informit.com/articles/article.aspx?p=1348528
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged {

        public ObservableDictionary() {
        }

        /// <summary>
        /// Uses base.Add so copying the source raises no events while the instance cannot yet have
        /// subscribers.
        /// </summary>
        public ObservableDictionary(IDictionary<TKey, TValue> dictionary) {
            foreach (KeyValuePair<TKey, TValue> kvp in dictionary) {
                base.Add(kvp.Key, kvp.Value);
            }
        }

        //  A private helpder method that builds a kvp from a given key.
        //  Assume that the key is valid and return the kvp.
        private KeyValuePair<TKey, TValue> BuildKvp(TKey key) {
            // Throws KeyNotFoundException when the key is absent, since the indexer is used.
            return BuildKvp(key, this[key]);
        }

        //  A private helper method that builds a kvp from the given key & value.
        private KeyValuePair<TKey, TValue> BuildKvp(TKey key, TValue value) {
            return new KeyValuePair<TKey, TValue>(key, value);
        }

        /// <summary>
        /// These members hide, not override, the Dictionary methods, so calls through a Dictionary
        /// or IDictionary reference skip the notifications.
        /// </summary>
        public virtual void Add(TKey key, TValue value) {
            base.Add(key, value);

            //  raise the collection changed event with an add action
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, BuildKvp(key, value)));
            //  raise the property changed event for the count
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
        }

        /// <summary>
        /// Reset carries no items, so listeners must re-read the whole dictionary.
        /// </summary>
        public virtual void Clear() {
            base.Clear();

            //  Raise the collection changed event with the reset action
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            //  Raise the property changed event for the count
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
        }

        /// <summary>
        /// The pair is read before removal because the value is gone afterwards; a missing key
        /// returns false without raising notifications.
        /// </summary>
        public virtual bool Remove(TKey key) {
            //  Construct the kvp before it is removed
            if (!TryGetValue(key, out TValue value)) {
                return false;
            }
            KeyValuePair<TKey, TValue> kvp = BuildKvp(key, value);
            bool result = base.Remove(key);

            //  Raise the collection changed event with a remove action
            //  & the removed Kvp
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, kvp));
            //  Raise the property changed event for the count
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            return result;
        }

        //  Raise the notification event for the collection changed event
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e) {
            CollectionChanged?.Invoke(this, e);
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e) => RaiseCollectionChanged(e);

        //  Raise the notification for the property changed event
        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(PropertyChangedEventArgs e) {
            PropertyChanged?.Invoke(this, e);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) => RaisePropertyChanged(e);
    }
}
