using System.Collections.Generic;

namespace WelneRel.Core.Models
{
    /// <summary>
    /// Keeps values up to a total size (SizeOf, 1 per entry unless overridden). Past it, the least
    /// recently used entries are evicted, except those still in use, so the total can stay above the
    /// size while they are. Not thread-safe: callers lock.
    /// </summary>
    public class LruCache<TKey, TValue>
    {
        private readonly int _maxSize;
        private readonly Dictionary<TKey, LinkedListNode<Entry>> _entries = new Dictionary<TKey, LinkedListNode<Entry>>();
        // Most recently used first.
        private readonly LinkedList<Entry> _order = new LinkedList<Entry>();
        private int _size;

        public LruCache(int maxSize)
        {
            _maxSize = maxSize;
        }

        /// <summary>
        /// A hit makes the entry the most recently used; a miss gives default.
        /// </summary>
        public TValue Get(TKey key)
        {
            LinkedListNode<Entry> node;
            if (!_entries.TryGetValue(key, out node))
                return default(TValue);

            _order.Remove(node);
            _order.AddFirst(node);
            return node.Value.Value;
        }

        /// <summary>
        /// A value put again under its key replaces the old one, which is dropped without eviction
        /// since a caller may still hold it.
        /// </summary>
        public void Put(TKey key, TValue value)
        {
            LinkedListNode<Entry> old;
            if (_entries.TryGetValue(key, out old))
            {
                _order.Remove(old);
                _size -= old.Value.Size;
            }

            // The size is kept with the entry, since a value's size may change once it is evicted.
            var entry = new Entry { Key = key, Value = value, Size = SizeOf(key, value) };
            _entries[key] = _order.AddFirst(entry);
            _size += entry.Size;
            Trim();
        }

        protected virtual int SizeOf(TKey key, TValue value)
        {
            return 1;
        }

        protected virtual bool IsInUse(TKey key, TValue value)
        {
            return false;
        }

        protected virtual void EntryEvicted(TKey key, TValue value)
        {
        }

        private void Trim()
        {
            for (var node = _order.Last; node != null && _size > _maxSize;)
            {
                var previous = node.Previous;
                var entry = node.Value;
                if (!IsInUse(entry.Key, entry.Value))
                {
                    _order.Remove(node);
                    _entries.Remove(entry.Key);
                    _size -= entry.Size;
                    EntryEvicted(entry.Key, entry.Value);
                }
                node = previous;
            }
        }

        private class Entry
        {
            public TKey Key;
            public TValue Value;
            public int Size;
        }
    }
}
