/*
 * Every change follows one order: under the lock it edits the list and captures the index or old
 * item its event needs, then, with the lock released, it passes the event arguments to Raise.
 * Raise sends CollectionChanged, then a Count change when the size moved, then Item[]. Reads such
 * as Count, IndexOf and Contains hold the lock for their single step only, so two reads in a row
 * may see different lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using WelneRel.Core.Models;

namespace WelneRel.Core
{
    /// <summary>
    /// Observable list that may be changed from any thread. Changes happen under a lock,
    /// enumeration walks a snapshot, and events are raised on the main thread through ISynchronize
    /// when one is registered (otherwise on the caller's thread).
    /// </summary>
    public class SafeObservableCollection<T> : IList<T>, IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Guards every access to _items; events are raised only after it is released, so a handler
        /// on another thread can read the collection without waiting for this lock.
        /// </summary>
        private readonly object _lock = new object();
        private readonly List<T> _items;

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public SafeObservableCollection()
        {
            _items = new List<T>();
        }

        public SafeObservableCollection(int capacity)
        {
            _items = new List<T>(capacity);
        }

        public SafeObservableCollection(IEnumerable<T> items)
        {
            _items = new List<T>(items);
        }

        public int Count
        {
            get { lock (_lock) return _items.Count; }
        }

        public T this[int index]
        {
            get { lock (_lock) return _items[index]; }
            set
            {
                T old;
                lock (_lock)
                {
                    old = _items[index];
                    _items[index] = value;
                }
                // A replace leaves Count as it was, so only Item[] follows the Replace event;
                // RefreshItem relies on this by passing the same item as value and old.
                Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, old, index), false);
            }
        }

        public void Add(T item)
        {
            int index;
            lock (_lock)
            {
                // The new item's index is the count before adding: with 3 items, it lands at index
                // 3.
                index = _items.Count;
                _items.Add(item);
            }
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index), true);
        }

        public void Insert(int index, T item)
        {
            lock (_lock)
                _items.Insert(index, item);
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index), true);
        }

        public bool Remove(T item)
        {
            int index;
            lock (_lock)
            {
                index = _items.IndexOf(item);
                // An absent item changes nothing and raises no event; the return releases the lock
                // as it leaves the block.
                if (index < 0)
                    return false;
                _items.RemoveAt(index);
            }
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index), true);
            return true;
        }

        public void RemoveAt(int index)
        {
            T item;
            lock (_lock)
            {
                // Read before removal so the Remove event can carry the item that was taken out.
                item = _items[index];
                _items.RemoveAt(index);
            }
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index), true);
        }

        public void Clear()
        {
            lock (_lock)
                _items.Clear();
            // Reset carries no items or index, so listeners must reread the whole list.
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset), true);
        }

        public int IndexOf(T item)
        {
            lock (_lock) return _items.IndexOf(item);
        }

        public bool Contains(T item)
        {
            lock (_lock) return _items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (_lock) _items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Enumerates a copy, so the list may change (even from the loop body) while walking it.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            T[] copy;
            lock (_lock) copy = _items.ToArray();
            return ((IEnumerable<T>)copy).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        bool ICollection<T>.IsReadOnly => false;

        private void Raise(NotifyCollectionChangedEventArgs args, bool countChanged)
        {
            System.Action raise = () =>
            {
                CollectionChanged?.Invoke(this, args);
                if (countChanged)
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
                // Item[] is the name bindings watch for indexer changes, so views reread any
                // element they show by index.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            };

            ISynchronize synchronize;
            // With no ISynchronize registered, or when IsInvokeRequired is false, the handlers run
            // at once on the calling thread.
            if (ServiceContainer.TryResolve(out synchronize) && synchronize.IsInvokeRequired)
                synchronize.BeginInvokeOnMainThread(raise);
            else
                raise();
        }
    }
}
