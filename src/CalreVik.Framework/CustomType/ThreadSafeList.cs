/*
 * Wraps a List<T> so each single operation runs under one private lock, letting parallel tasks add
 * results to a shared list. Enumeration hands out a snapshot, so later changes neither appear in
 * it nor break it. A sequence of calls, such as reading Count and then an index, is not atomic,
 * since each call takes the lock separately.
 */
using System.Collections;

namespace CalreVik.Framework.CustomType
{
    /// <summary>
    /// List whose operations are locked, for results filled by parallel tasks. Enumeration works
    /// on a copy taken under the lock.
    /// </summary>
    public class ThreadSafeList<T> : IList<T>
    {
        private readonly List<T> _items = new List<T>();
        private readonly object _lock = new object();

        public int Count
        {
            get { lock (_lock) return _items.Count; }
        }

        public bool IsReadOnly => false;

        public T this[int index]
        {
            get { lock (_lock) return _items[index]; }
            set { lock (_lock) _items[index] = value; }
        }

        public void Add(T item)
        {
            lock (_lock) _items.Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            if (items == null) return;
            // The source is copied before locking, so its enumeration, which may run caller code,
            // happens outside the lock; a null source adds nothing.
            var copy = items.ToList();
            lock (_lock) _items.AddRange(copy);
        }

        public bool Contains(T item)
        {
            lock (_lock) return _items.Contains(item);
        }

        public int IndexOf(T item)
        {
            lock (_lock) return _items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            lock (_lock) _items.Insert(index, item);
        }

        public bool Remove(T item)
        {
            lock (_lock) return _items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            lock (_lock) _items.RemoveAt(index);
        }

        public void Clear()
        {
            lock (_lock) _items.Clear();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (_lock) _items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            List<T> copy;
            // Snapshot taken under the lock; the enumerator reads the copy, so another thread
            // adding items during a loop doesn't make it throw.
            lock (_lock) copy = _items.ToList();
            return copy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
