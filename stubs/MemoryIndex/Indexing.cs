// Stand-in for the MemoryIndex.Library package (not served by the registry here).
// Holds only what the code calls: an indexer of named equality indexes, filled through a transaction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MemoryIndex.Library.Indexing
{
    /// <summary>
    /// Raised when the key of an item cannot be built for an index; the item is left out of that index.
    /// </summary>
    public class CachingErrorEventArgs<T> : EventArgs
    {
        public CachingErrorEventArgs(string indexName, T item, Exception exception)
        {
            IndexName = indexName;
            Item = item;
            Exception = exception;
        }

        public string IndexName { get; }
        public T Item { get; }
        public Exception Exception { get; }
    }

    public interface IEqualityIndex<T>
    {
        event EventHandler<CachingErrorEventArgs<T>> IndexBuildingError;
    }

    public interface IEqualityIndex<T, in TKey> : IEqualityIndex<T>
    {
        IEnumerable<T> EnumerateItems(TKey key);
    }

    public interface IIndexerTransaction<in T> : IDisposable
    {
        void Add(T item);
        void Commit();
    }

    public interface IIndexer<T> : IDisposable
    {
        IEqualityIndex<T> AddEqualityIndex<TKey>(string name, Func<T, TKey> keyBuilder);
        IEqualityIndex<T, TKey> GetIndex<TKey>(string name);
        IIndexerTransaction<T> StartTransaction();
    }

    /// <summary>
    /// Items sharing a key are kept in insertion order; a lookup on an unknown key gives an empty list.
    /// </summary>
    internal interface IIndexWriter<in T>
    {
        void AddItems(IEnumerable<T> items);
        void Clear();
    }

    internal sealed class EqualityIndex<T, TKey> : IEqualityIndex<T, TKey>, IIndexWriter<T>
    {
        private readonly string _name;
        private readonly Func<T, TKey> _keyBuilder;
        private readonly Dictionary<TKey, List<T>> _items = new Dictionary<TKey, List<T>>();
        private readonly object _lock = new object();

        public EqualityIndex(string name, Func<T, TKey> keyBuilder)
        {
            _name = name;
            _keyBuilder = keyBuilder;
        }

        public event EventHandler<CachingErrorEventArgs<T>> IndexBuildingError;

        public IEnumerable<T> EnumerateItems(TKey key)
        {
            lock (_lock)
            {
                return key != null && _items.TryGetValue(key, out var list) ? list.ToList() : new List<T>();
            }
        }

        public void AddItems(IEnumerable<T> items)
        {
            var built = new List<KeyValuePair<TKey, T>>();
            foreach (var item in items)
            {
                try
                {
                    built.Add(new KeyValuePair<TKey, T>(_keyBuilder(item), item));
                }
                catch (Exception exception)
                {
                    IndexBuildingError?.Invoke(this, new CachingErrorEventArgs<T>(_name, item, exception));
                }
            }

            lock (_lock)
            {
                foreach (var pair in built)
                {
                    if (!_items.TryGetValue(pair.Key, out var list))
                    {
                        _items[pair.Key] = list = new List<T>();
                    }
                    list.Add(pair.Value);
                }
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _items.Clear();
            }
        }
    }

    public class Indexer<T> : IIndexer<T>
    {
        private readonly Dictionary<string, IEqualityIndex<T>> _indexes = new Dictionary<string, IEqualityIndex<T>>();
        private bool _disposed;

        public IEqualityIndex<T> AddEqualityIndex<TKey>(string name, Func<T, TKey> keyBuilder)
        {
            ThrowIfDisposed();
            var index = new EqualityIndex<T, TKey>(name, keyBuilder);
            lock (_indexes)
            {
                // Adding a name twice is an error, as a second Build on the same indexer would be.
                _indexes.Add(name, index);
            }
            return index;
        }

        public IEqualityIndex<T, TKey> GetIndex<TKey>(string name)
        {
            ThrowIfDisposed();
            lock (_indexes)
            {
                if (!_indexes.TryGetValue(name, out var index))
                {
                    throw new KeyNotFoundException("No index named " + name);
                }
                return index as IEqualityIndex<T, TKey>
                       ?? throw new InvalidCastException("Index " + name + " is not keyed by " + typeof(TKey).Name);
            }
        }

        public IIndexerTransaction<T> StartTransaction()
        {
            ThrowIfDisposed();
            return new Transaction(this);
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            lock (_indexes)
            {
                foreach (var writer in _indexes.Values.OfType<IIndexWriter<T>>())
                {
                    writer.Clear();
                }
                _indexes.Clear();
            }
        }

        private void ThrowIfDisposed()
        {
            if (_disposed) throw new ObjectDisposedException(nameof(Indexer<T>));
        }

        /// <summary>
        /// Collects items and hands them to every index on Commit; items of an uncommitted transaction are dropped.
        /// </summary>
        private sealed class Transaction : IIndexerTransaction<T>
        {
            private readonly Indexer<T> _owner;
            private List<T> _pending = new List<T>();

            public Transaction(Indexer<T> owner)
            {
                _owner = owner;
            }

            public void Add(T item)
            {
                if (_pending == null) throw new InvalidOperationException("Transaction already ended");
                _pending.Add(item);
            }

            public void Commit()
            {
                if (_pending == null) throw new InvalidOperationException("Transaction already ended");
                List<IIndexWriter<T>> writers;
                lock (_owner._indexes)
                {
                    writers = _owner._indexes.Values.OfType<IIndexWriter<T>>().ToList();
                }
                foreach (var writer in writers)
                {
                    writer.AddItems(_pending);
                }
                _pending = null;
            }

            public void Dispose()
            {
                _pending = null;
            }
        }
    }
}
