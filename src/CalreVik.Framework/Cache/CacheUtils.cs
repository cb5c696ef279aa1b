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
    /// <summary>
    /// Wraps MemoryCache.Default, which is shared across the process. Every CacheUtils instance
    /// therefore sees the same entries, but each instance locks on its own object.
    /// </summary>
    public class CacheUtils : ICacheUtils
    {
        #region Fields

        private readonly object _lockObject = new object();
        private static readonly ILogger Logger = LogManager.GetLogger("Cache");

        #endregion

        #region Ctor

        public CacheUtils(){
        }

        #endregion

        /// <summary>
        /// Remove the cache element identified by the key
        /// </summary>
        public void Cleanup(string itemCollectionKey)
        {
            var memCache = MemoryCache.Default;
            lock (_lockObject)
            {
                if (!memCache.Contains(itemCollectionKey))
                {
                    Logger.Debug("Asked to remove " + itemCollectionKey + " item collection from cache, but the collection was not existing.");
                    return;
                }

                // Removing the entry fires its RemovedCallback, which reports
                // AfterRemoveItemInCollection with reason Removed.
                memCache.Remove(itemCollectionKey);
                Logger.Debug("Cache resetted for " + itemCollectionKey);
            }
        }

        /// <summary>
        /// Completely remove all an element from the cache. Contains a filter to remove all items matching pattern. Default is no filter and remove all item and submit post cleanup event.
        /// </summary>
        public void CleanupAll(Func<KeyValuePair<string, object>, bool> predicate = null)
        {
            var memCache = MemoryCache.Default;
            lock (_lockObject)
            {
                IEnumerable<KeyValuePair<string, object>> itemCollectionKeyValuePairs = memCache.AsEnumerable();
                if (predicate != null)
                    itemCollectionKeyValuePairs = itemCollectionKeyValuePairs.Where(predicate);
                // Count() evaluates the filter once; the foreach below evaluates it again over the
                // live cache.
                Logger.Debug("About to cleanup " + itemCollectionKeyValuePairs.Count() +" items");

                foreach (KeyValuePair<string, object> item in itemCollectionKeyValuePairs)
                {
                    memCache.Remove(item.Key);
                }
                // The AfterCleanupAll event is raised even when the predicate matched nothing.
                CacheEventsHub.OnCacheModified(this, CacheEventsEnum.AfterCleanupAll, null);
                Logger.Debug("Cache globally resetted");
            }
        }

        /// <summary>
        /// Build a text description of the current content and summary of the cached collection.
        /// Good for debugging, monitoring applications or to allow cache flush a human readable way.
        /// </summary>
        /// <param name="html">Build the message into HTML so it could directly be displayed in an HTML body</param>
        /// <returns>A string summarizing all the cached element and how many items are stored in them</returns>
        public string CacheContentSummary(bool html = false)
        {
            StringBuilder output = new StringBuilder();
            TypeTools tt = new TypeTools();

            var memCache = MemoryCache.Default;
            lock (_lockObject)
            {
                output.AppendLine(memCache.Count() + " items in cache" + (html ? "<br/>" : string.Empty));
                foreach (KeyValuePair<string, object> cachedItem in memCache)
                {
                    object cacheItem = cachedItem.Value;
                    string itemDetails;
                    if (cacheItem == null) itemDetails = "null";
                    else if (cacheItem is ICollection collection)
                    {
                        string cachedType = tt.GetTypeNameWithGenericParameters(cachedItem.Value.GetType());
                        // Escapes the angle brackets of generic type names so HTML output renders
                        // them as text.
                        if (html) cachedType = cachedType.Replace("<", "&lt;").Replace(">", "&gt;");
                        itemDetails = collection.Count + " elements in " + cachedType;
                    }
                    else itemDetails = cacheItem.ToString();

                    output.AppendLine("\t- Item : " + cachedItem.Key + " containing : " + itemDetails + (html ? "<br/>" : string.Empty));
                }
            }
            return output.ToString();
        }

        /// <summary>
        /// Return an element from the cache, using AddOrRetrieveCollectionFromCache. Cache item will be created if it does not exist.
        /// </summary>
        /// <typeparam name="TCacheable">Type of the object stored in cache</typeparam>
        /// <param name="itemCollectionKey">The unique key of the cached collection</param>
        /// <param name="loadMethod">The method that query the data store and build the collection to be cached, if necessary</param>
        /// <param name="cacheEventCallback">Optional, callback invoked each time cache is changed (mostly for monitoring)</param>
        /// <param name="lifetimeMinutes">How many minute this collection has to stay in cache before expirate</param>
        /// <exception cref="CacheSystemException">If no lifetime is specified, or if the pulled object is not of the requested type</exception>
        /// <returns>The cache collection</returns>
        public TCacheable AddOrRetrieveCollectionFromCache<TCacheable>(string itemCollectionKey, Func<ICollection> loadMethod, CacheEventsHub.CacheModifiedCallback cacheEventCallback, int? lifetimeMinutes) where TCacheable : class, ICollection
        {
            // Checked before locking, so a missing lifetime throws even when the collection is
            // already cached.
            if (!lifetimeMinutes.HasValue) throw new CacheSystemException("Collection lifetime must be specified", itemCollectionKey);

            var memCache = MemoryCache.Default;
            lock (_lockObject)
            {
                var cacheItem = memCache.GetCacheItem(itemCollectionKey);

                ICollection c;
                if (cacheItem == null)
                {
                    c = loadMethod();
                    // Absolute expiry: for example, a 30-minute lifetime drops the entry 30
                    // minutes after the first load, however often it is read.
                    var expires = DateTimeOffset.UtcNow.AddMinutes(lifetimeMinutes.Value);
                    CacheItemPolicy cacheItemPolicy = new CacheItemPolicy {
                        AbsoluteExpiration = expires,
                        RemovedCallback = (arguments) => {
                            // Any reason other than Expired, including manual removal or memory
                            // eviction, is reported as an item removal.
                            CacheEventsEnum cacheEvent = (arguments.RemovedReason == CacheEntryRemovedReason.Expired) ? CacheEventsEnum.AfterExpiration : CacheEventsEnum.AfterRemoveItemInCollection;
                            cacheEventCallback?.Invoke(this, cacheEvent, arguments.CacheItem.Key);
                        }
                    };

                    var item = new CacheItem(itemCollectionKey, c);
                    memCache.Add(item, cacheItemPolicy);
                    // The first-load event fires only when this call did the loading, never on a
                    // cache hit.
                    cacheEventCallback?.Invoke(this, CacheEventsEnum.AfterFirstLoadCollection, itemCollectionKey);
                    Logger.Debug(itemCollectionKey + " cache initialized with " + c.Count + " elements");
                }
                else
                {
                    c = cacheItem.Value as TCacheable;
                    if (c == null) throw new CacheSystemException("The collection was not of the requested type " + typeof(TCacheable).FullName + ", it was a " + cacheItem.Value?.GetType().Name, itemCollectionKey);
                }
                return (TCacheable)c;
            }
        }

        /// <summary>
        /// Returns a collection object from cache if it does exist, else return null (no loading of external strategy, no cache instanciation)
        /// </summary>
        public TCacheable GetCollection<TCacheable>(string itemCollectionKey) where TCacheable : class, ICollection
        {
            var memCache = MemoryCache.Default;
            lock (_lockObject)
            {
                // An absent key and a stored null both return null.
                object existingObject = memCache.GetCacheItem(itemCollectionKey)?.Value;

                if (existingObject != null && !(existingObject is TCacheable)) throw new CacheSystemException("The collection was existing in cache but in a different type than the requested one", itemCollectionKey + ". Expected " + typeof(TCacheable).FullName + ", found " + existingObject.GetType().FullName);
                return (TCacheable)existingObject;
            }
        }

        /// <summary>
        /// Check if a cached element does exist in the cache
        /// </summary>
        public bool ContainsKey(string itemCollectionKey)
        {
            lock (_lockObject)
            {
                var memCache = MemoryCache.Default;

                return memCache.Contains(itemCollectionKey);
            }
        }
        
        public T AddOrRetrieveElementFromCache<T>(string keyCache, T model, CacheEventsHub.CacheModifiedCallback cacheEventCallback, int? lifetimeMinutes)
        {
            var memCache = MemoryCache.Default;
            lock (_lockObject)
            {
                var cacheItem = memCache.GetCacheItem(keyCache);

                T k;
                if (cacheItem == null)
                {
                    k = model;
                    var expires = DateTimeOffset.UtcNow.AddMinutes(lifetimeMinutes.Value);
                    var cacheItemPolicy = new CacheItemPolicy {
                        AbsoluteExpiration = expires,
                        RemovedCallback = (arguments) => {
                            CacheEventsEnum cacheEvent = (arguments.RemovedReason == CacheEntryRemovedReason.Expired) ? CacheEventsEnum.AfterExpiration : CacheEventsEnum.AfterRemoveItemInCollection;
                            cacheEventCallback?.Invoke(this, cacheEvent, arguments.CacheItem.Key);
                        }
                    };

                    var item = new CacheItem(keyCache, k);
                    memCache.Add(item, cacheItemPolicy);
                    cacheEventCallback?.Invoke(this, CacheEventsEnum.AfterFirstLoadCollection, keyCache);
                    Logger.Debug(keyCache + " cache initialized with " + k.SingleItemAsList().Count + " elements");
                }
                else
                {
                    Logger.Trace(keyCache + " loaded from cache.");
                    k = (T)cacheItem.Value;
                    // A cached value of another type makes the cast above throw
                    // InvalidCastException, so this check only fires for a null stored value.
                    if (k == null) throw new CacheSystemException("The collection was not of the requested type " + typeof(T).FullName + ", it was a " + k.GetType().Name, keyCache);
                }
                return k;
            }
        }
        
        public T GetElement<T>(string itemCollectionKey)
        {
            var memCache = MemoryCache.Default;
            lock (_lockObject)
            {
                object existingObject = memCache.GetCacheItem(itemCollectionKey)?.Value;

                if (existingObject != null && !(existingObject is T)) throw new CacheSystemException("The item was existing in cache but in a different type than the requested one", itemCollectionKey + ". Expected " + typeof(T).FullName + ", found " + existingObject.GetType().FullName);
                return existingObject == null ? default(T) : (T)existingObject;
            }
        }
    }
}
