/*
 * Wraps the process-wide MemoryCache.Default behind ICacheUtils, storing collections or single
 * elements under string keys with an absolute expiry. Loading, reading, removing and summarising
 * all happen under one instance lock, so a check-then-add sequence cannot interleave with other
 * calls through the same instance. Entries added here carry a removal callback that reports expiry
 * or removal to the caller-supplied CacheModifiedCallback. Wrong-type reads are reported as
 * CacheSystemException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Text;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.Framework.Cache
{
    public class CacheUtils : ICacheUtils
    {
        private static readonly ILogger Logger = LogManager.GetLogger("Cache");

        /// <summary>
        /// The lock belongs to this instance only; MemoryCache.Default is shared by the whole
        /// process.
        /// </summary>
        private readonly object _lockObject = new object();

        /// <summary>
        /// Resets the cache by removing the entire cache for the given item collection
        /// </summary>
        public void Cleanup(string itemCollectionKey)
        {
            var cache = MemoryCache.Default;
            lock (_lockObject)
            {
                // Removing a key that is absent only logs and returns, so calling Cleanup twice is
                // harmless.
                if (!cache.Contains(itemCollectionKey))
                {
                    Logger.Debug($"Asked to remove {itemCollectionKey} item collection from cache, but the collection was not existing.");
                    return;
                }

                // For an entry added by this class, removal fires its policy callback with a
                // non-expired reason, which is reported as RemovedCollection.
                cache.Remove(itemCollectionKey);

                Logger.Debug($"Cache resetted for {itemCollectionKey}");
            }
        }

        /// <summary>
        /// Resets the cache by removing the entire cache
        /// </summary>
        public void CleanupAll(Func<KeyValuePair<string, object>, bool> predicate = null)
        {
            var cache = MemoryCache.Default;
            lock (_lockObject)
            {
                // The query is lazy: Count below and the foreach each enumerate the cache and
                // apply the predicate again.
                var items = cache.AsEnumerable();
                if (predicate != null)
                {
                    items = items.Where(predicate);
                }
                Logger.Debug($"About to cleanup {items.Count()} items");
                foreach (var item in items)
                {
                    cache.Remove(item.Key);
                }
                
                // One AfterCleanupAll event is raised whether or not any entry matched, with a
                // null item key.
                CacheEventsHub.OnCacheModified(this, CacheEventsEnum.AfterCleanupAll, null);

                Logger.Debug("Cache globally resetted");
            }
        }

        public string CacheContentSummary(bool html = false)
        {
            var typeTools = new TypeTools();

            var sb = new StringBuilder();
            var cache = MemoryCache.Default;
            lock (_lockObject)
            {
                // In HTML mode each line ends with "<br/>" and also keeps its newline.
                sb.AppendLine($"{cache.Count()} items in cache" + (html ? "<br/>" : string.Empty));
                foreach (var item in cache)
                {
                    var itemValue = item.Value;
                    string itemValueString;
                    if (itemValue == null)
                    {
                        itemValueString = "null";
                    }
                    else if (itemValue is ICollection)
                    {
                        var type = typeTools.GetTypeNameWithGenericParameters(item.Value.GetType());
                        if (html)
                        {
                            // Generic names contain angle brackets, which must be escaped so a
                            // browser shows them as text rather than tags.
                            type = type.Replace("<", "&lt;").Replace(">", "&gt;");
                        }

                        // A cached list of 3 items gives "3 elements in " followed by the type
                        // name that TypeTools builds.
                        itemValueString = $"{((ICollection) item.Value).Count} elements in {type}";
                    }
                    else
                    {
                        // Non-collection values use their ToString, which for a class that does
                        // not override it is its type name.
                        itemValueString = itemValue.ToString();
                    }
                    sb.AppendLine($"\t- Item : {item.Key} containing : {itemValueString}" + (html ? "<br/>" : string.Empty));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Stores a given string value in the cache, or retrieves the currently stored value if 
        /// a key exists for this value.
        /// </summary>
        public TCacheable AddOrRetrieveCollectionFromCache<TCacheable>(string itemCollectionKey, Func<ICollection> loadMethod, CacheEventsHub.CacheModifiedCallback cacheEventCallback, int? lifetimeMinutes) where TCacheable : class, ICollection
        {
            // A lifetime is required before the cache is touched; callers such as the cache
            // services resolve it from the lifetime manager first.
            if (!lifetimeMinutes.HasValue)
            {
                throw new CacheSystemException("Collection lifetime must be specified", itemCollectionKey);
            }
            var cache = MemoryCache.Default;

            lock (_lockObject)
            {
                // The lookup and the load share one lock, so concurrent calls through this
                // instance load a missing collection only once.
                var cachedItem = cache.GetCacheItem(itemCollectionKey);
                ICollection item;
                if (cachedItem == null)
                {
                    // The loader runs under the lock; if it throws, nothing is cached and the
                    // exception reaches the caller.
                    item = loadMethod();

                    // Expiry is absolute, not sliding: with 1440 minutes the collection is dropped
                    // 24 hours after it was first loaded, however often it is read.
                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(lifetimeMinutes.Value),
                        RemovedCallback =
                            arguments =>
                            {
                                // Only the Expired reason maps to ExpiredCollection; explicit
                                // removal and every other reason map to RemovedCollection.
                                var cacheEvent = arguments.RemovedReason == CacheEntryRemovedReason.Expired ? CacheEventsEnum.ExpiredCollection : CacheEventsEnum.RemovedCollection;
                                cacheEventCallback?.Invoke(this, cacheEvent, arguments.CacheItem.Key);
                            }
                    };

                    var newItem = new CacheItem(itemCollectionKey, item);
                    cache.Add(newItem, policy);
                    // AfterFirstLoadCollection is raised only on a miss, after the entry is added.
                    cacheEventCallback?.Invoke(this, CacheEventsEnum.AfterFirstLoadCollection, itemCollectionKey);
                    Logger.Debug($"{itemCollectionKey} cache initialized with {item.Count} elements");
                }
                else
                {
                    // The as-cast turns a value of another type into null, which is then reported
                    // with both type names.
                    item = cachedItem.Value as TCacheable;
                    if (item == null)
                    {
                        throw new CacheSystemException($"The collection was not of the requested type {typeof(TCacheable).FullName}, it was a {cachedItem.Value?.GetType().Name}", itemCollectionKey);
                    }

                }

                // On a miss, the loader's result is cached before this cast, so it must already be
                // a TCacheable or the cast throws InvalidCastException.
                return (TCacheable)item;
            }
        }

        /// <summary>
        /// Retrieves a collection from the cache, using its itemCollectionKey.
        /// Returns null if not existing.
        /// Throws an exception if a value exists for this key, but if it is
        /// not of the right type.
        /// </summary>
        public TCacheable GetCollection<TCacheable>(string itemCollectionKey) where TCacheable : class, ICollection
        {
            var cache = MemoryCache.Default;

            lock (_lockObject)
            {
                // A missing key yields null here, and that null is returned as is.
                var originalItem = cache.GetCacheItem(itemCollectionKey)?.Value;

                // A present value of another type raises CacheSystemException naming the expected
                // and found types, rather than an InvalidCastException.
                if (originalItem != null && !(originalItem is TCacheable))
                {
                    throw new CacheSystemException($"The collection was existing in cache but in a different type than the requested one", $"{itemCollectionKey}. Expected {typeof(TCacheable).FullName}, found {originalItem.GetType().FullName}");
                }

                return (TCacheable) originalItem;
            }
        }

        /// <summary>
        /// Checks if a key is existing and not expired in cache
        /// </summary>
        public bool ContainsKey(string itemCollectionKey)
        {
            lock (_lockObject)
            {
                return MemoryCache.Default.Contains(itemCollectionKey);
            }
        }

        /// <summary>
        /// Stores a given string value in the cache, or retrieves the currently stored value if 
        /// a key exists for this value.
        /// </summary>
        public T AddOrRetrieveElementFromCache<T>(string keyCache, T model, CacheEventsHub.CacheModifiedCallback cacheEventCallback, int? lifetimeMinutes)
        {
            // Unlike the collection variant, the lifetime is not checked, so a null lifetime on a
            // miss throws InvalidOperationException from Nullable.Value.
            var cache = MemoryCache.Default;

            lock (_lockObject)
            {
                var cachedItem = cache.GetCacheItem(keyCache);
                T item;
                if (cachedItem == null)
                {
                    // The given model is cached as is, not copied, so later changes to that object
                    // show in the cache.
                    item = model;

                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(lifetimeMinutes.Value),
                        RemovedCallback =
                            arguments =>
                            {
                                var cacheEvent = arguments.RemovedReason == CacheEntryRemovedReason.Expired ? CacheEventsEnum.ExpiredCollection : CacheEventsEnum.RemovedCollection;
                                cacheEventCallback?.Invoke(this, cacheEvent, arguments.CacheItem.Key);
                            }
                    };

                    var newItem = new CacheItem(keyCache, item);
                    cache.Add(newItem, policy);
                    cacheEventCallback?.Invoke(this, CacheEventsEnum.AfterFirstLoadCollection, keyCache);
                    Logger.Debug($"{keyCache} cache initialized with {new List<T>{item}.Count} elements");
                }
                else
                {
                    Logger.Trace($"{keyCache} loaded from cache.");

                    // A direct cast is used here, so a stored value of another type throws
                    // InvalidCastException instead of CacheSystemException.
                    item = (T) cachedItem.Value;
                    if (item == null)
                    {
                        throw new CacheSystemException($"The collection was not of the requested type {typeof(T).FullName}, it was a {item.GetType().Name}", keyCache);
                    }

                }

                return item;
            }
        }

        /// <summary>
        /// Retrieves an element from the cache, using its itemCollectionKey.
        /// Returns null if not existing.
        /// Throws an exception if a value exists for this key, but if it is
        /// not of the right type.
        /// </summary>
        public T GetElement<T>(string itemCollectionKey)
        {
            var cache = MemoryCache.Default;

            lock (_lockObject)
            {
                var originalItem = cache.GetCacheItem(itemCollectionKey)?.Value;
                if (originalItem != null && !(originalItem is T))
                {
                    throw new CacheSystemException($"The item was existing in cache but in a different type than the requested one", $"{itemCollectionKey}. Expected {typeof(T).FullName}, found {originalItem.GetType().FullName}");
                }

                // A missing key returns default(T): null for reference types, but 0 for int, so a
                // missing int cannot be told apart from a stored 0.
                return originalItem == null ? default(T) : (T) originalItem;
            }
        }
    }
}
