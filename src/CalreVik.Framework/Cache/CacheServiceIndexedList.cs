using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Mapping;
using CalreVik.Framework.Exceptions.Technical;
using NLog;

namespace CalreVik.Framework.Cache
{
    /// <summary>
    /// Cache service that keeps each collection as a dictionary keyed by a caller-supplied
    /// selector, so single items can be read, replaced or removed in place instead of reloading the
    /// whole collection.
    /// </summary>
    public class CacheServiceIndexedList : CacheServiceBase
    {
        #region Fields

        private static readonly ILogger Logger = LogManager.GetLogger("Cache");

        #endregion

        #region Ctor

        public CacheServiceIndexedList(ICacheUtils cacheUtils, ICacheLifetimeManager lifetimeManager)
            : base(cacheUtils, lifetimeManager)
        {
        }

        #endregion

        #region Methods for @capacity access
        
        /// <summary>
        /// Get a collection from cache, using AddOrRetrieveCollectionFromCache. Item will be added to the cache if it is not present yet.
        /// Collection may be automatically purged from the cache from the cache expiration time settings.
        /// </summary>
        /// <typeparam name="TDALType">Type of the database object containing the item</typeparam>
        /// <typeparam name="TBLLType">Type of the business object containing the item</typeparam>
        /// <typeparam name="TKey">Type of the Key for the returned collection (could be a better type than the Key in the item's mapper.MapList)</typeparam>
        /// <param name="itemCollectionKey">The key of the collection in cache. Will also be used to automatically retrieve cache lifetime.</param>
        /// <param name="loadDataMethod">The method to retrieve the list to be cached, if they are not already in cache</param>
        /// <param name="itemMapper">The mapper to transform the load data method result into the business objects to be cached</param>
        /// <param name="keySelector">A way to extract key from the cached business objects</param>
        /// <param name="lifetimeMinutes">Optional lifetime of the cache element. If null, lifetime depends on setting associated to this collection mode, or an highly inefficient default timespan will be used</param>
        /// <returns>A dictionnary of the items</returns>
        public Dictionary<TKey, TBLLType> GetDictionary<TDALType, TBLLType, TKey>(string itemCollectionKey,
            Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper,
            Func<TBLLType, TKey> keySelector, int? lifetimeMinutes = null
        ) where TDALType : class where TBLLType : class
        {
            // The lock spans lookup and load, so two callers asking for the same missing key do
            // not both run the load method.
            lock(LockObject)
            {
                // An explicit lifetime wins; otherwise the lifetime manager is asked. If both give
                // null, AddOrRetrieveCollectionFromCache throws because a lifetime is required.
                lifetimeMinutes = lifetimeMinutes ?? LifetimeManager.GetCollectionLifetime(itemCollectionKey);

                // Runs only when the key is absent from the cache. If the selector yields the same
                // key twice, ToDictionary throws and nothing is cached.
                Func<ICollection> loadCollectionMethod = () =>
                {
                    var dalElements = loadDataMethod();

                    var mappedBLLElements = itemMapper.MapKeyValuePairList(dalElements, keySelector);
                    return mappedBLLElements.ToDictionary(x => x.Key, x => x.Value);
                };

                // Forwards cache events raised by CacheUtils, including later expiry or removal
                // callbacks, to the shared events hub.
                void CacheEventCallback(object sender, CacheEventsEnum cacheEvent, string item){
                    CacheEventsHub.OnCacheModified(sender, cacheEvent, item);
                }
                // If the key already holds a collection of another type, this throws instead of
                // reloading.
                var mappedList = CacheUtils.AddOrRetrieveCollectionFromCache<Dictionary<TKey, TBLLType>>(itemCollectionKey, loadCollectionMethod, CacheEventCallback, lifetimeMinutes);
                return mappedList;
            }
        }
        
        /// <summary>
        /// Returns the values as they are now, copied under the lock, so an item update made
        /// while the caller enumerates them does not break the enumeration.
        /// </summary>
        public IEnumerable<TBLLType> GetEnumerable<TDALType, TBLLType, TKey>(string itemCollectionKey,
            Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper,
            Func<TBLLType, TKey> keySelector, int? lifetimeMinutes = null
        ) where TDALType : class where TBLLType : class
        {
            lock(LockObject)
            {
                return GetDictionary(itemCollectionKey, loadDataMethod, itemMapper, keySelector, lifetimeMinutes).Values.ToList();
            }
        }
        
        /// <summary>
        /// Copies the values into a new list, so callers can change it without touching the cached
        /// dictionary.
        /// </summary>
        public IList<TBLLType> GetList<TDALType, TBLLType, TKey>(string itemCollectionKey,
            Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper,
            Func<TBLLType, TKey> keySelector, int? lifetimeMinutes = null
        ) where TDALType : class where TBLLType : class
        {
            lock(LockObject)
            {
                return GetEnumerable(itemCollectionKey, loadDataMethod, itemMapper, keySelector, lifetimeMinutes).ToList();
            }
        }

        /// <summary>
        /// Get an item of a collection from cache, using AddOrRetrieveCollectionFromCache. Collection will be added to the cache if it is not present yet.
        /// Collection may be automatically purged from the cache from the cache expiration time settings.
        /// </summary>
        /// <typeparam name="TDALType">Type of the database object containing the item</typeparam>
        /// <typeparam name="TBLLType">Type of the business object containing the item</typeparam>
        /// <typeparam name="TKey">Type of the Key for the returned collection (could be a better type than the Key in the item's mapper.MapList)</typeparam>
        /// <param name="itemCollectionKey">The key of the collection in cache. Will also be used to automatically retrieve cache lifetime.</param>
        /// <param name="loadDataMethod">The method to retrieve the list to be cached, if they are not already in cache</param>
        /// <param name="itemMapper">The mapper to transform the load data method result into the business objects to be cached</param>
        /// <param name="keySelector">A way to extract key from the cached business objects</param>
        /// <param name="key">The key of the item being searched for</param>
        /// <param name="allowNonExisting">If set to false, MissingElementException thrown if key is not found in the collection</param>
        /// <param name="lifetimeMinutes">Optional lifetime of the cache element. If null, lifetime depends on setting associated to this collection mode, or an highly inefficient default timespan will be used</param>
        /// <exception cref="MissingElementException">If allowNonExisting parameter is false, when requested key is not existing in retrieved collection</exception>
        public TBLLType GetItem<TDALType, TBLLType, TKey>(string itemCollectionKey,
            Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper,
            Func<TBLLType, TKey> keySelector, TKey key, bool allowNonExisting = true, int? lifetimeMinutes = null
        ) where TDALType : class where TBLLType : class
        {
            // Loads the whole collection when needed, even to read a single item.
            lock(LockObject)
            {
                var dictionary = GetDictionary(itemCollectionKey, loadDataMethod, itemMapper, keySelector, lifetimeMinutes);
                if (dictionary.TryGetValue(key, out var item)) return item;
            }
            
            // Returns null for a missing key by default; MissingElementException is thrown only
            // when allowNonExisting is false.
            if (allowNonExisting) return null;
                
            throw new MissingElementException($"{key}", typeof(TBLLType), "Unable to retrieve requested object from collection " + itemCollectionKey);
        }

        /// <summary>
        /// Get an enumeration of an item collection from Cache. Cache item containing the collection will be created if it did not exist.<br/>
        /// Method is to be used if you want to get a key subset of an entire collection stored in the cache. Key of collection in cache is always the overall collection key.
        /// </summary>
        /// <typeparam name="TDALType">Type of the database object containing the item</typeparam>
        /// <typeparam name="TBLLType">Type of the business object containing the item</typeparam>
        /// <typeparam name="TKey">Type of the Key for the returned collection (could be a better type than the Key in the item's mapper.MapList)</typeparam>
        /// <param name="itemCollectionKey">The key of the collection in cache. Will also be used to automatically retrieve cache lifetime.</param>
        /// <param name="loadDataMethod">The method to retrieve the list to be cached, if they are not already in cache</param>
        /// <param name="itemMapper">The mapper to transform the load data method result into the business objects to be cached</param>
        /// <param name="keySelector">A way to extract key from the cached business objects</param>
        /// <param name="keys">The keys of the items being searched for</param>
        /// <param name="allowNonExisting">If set to false, MissingElementException thrown if key is not found in the collection</param>
        /// <param name="lifetimeMinutes">Optional lifetime of the cache collection. If null, lifetime depends on setting associated to this collection mode, or an highly inefficient default timespan will be used. <br/>No effect if collection is already in cache.</param>
        /// <exception cref="MissingElementException">If allowNonExisting parameter is false, when requested key is not existing in retrieved collection</exception>
        /// <returns>A list of the requested items, in the same order than the key enumerable</returns>
        public IEnumerable<TBLLType> GetItems<TDALType, TBLLType, TKey>(string itemCollectionKey,
            Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper,
            Func<TBLLType, TKey> keySelector, IEnumerable<TKey> keys, bool allowNonExisting = true, int? lifetimeMinutes = null
        ) where TDALType : class where TBLLType : class
        {
            // The dictionary is fetched when enumeration starts, not when this method is called,
            // because the method is an iterator.
            var dictionary = GetDictionary(itemCollectionKey, loadDataMethod, itemMapper, keySelector, lifetimeMinutes);
            
            // Results keep the order of keys. A duplicate key yields the same item twice, and a
            // missing key is skipped when allowNonExisting is true.
            foreach(TKey key in keys)
            {
                if (dictionary.TryGetValue(key, out var found))
                {
                    yield return found;
                }
                else if (!allowNonExisting) throw new MissingElementException(key.ToString(), typeof(TBLLType), "Unable to retrieve requested object from collection " + itemCollectionKey);
            }
        }

        #endregion

        #region Methods for @capacity modification

        /// <summary>
        /// Add or update an item in the cached collection searching for the key. If no cache exists at this time for the requested key, nothing is done.<br/>
        /// If a cache entry exists for the key but holds no collection, the entry is removed to enforce reload at next access.
        /// </summary>
        public void AddOrUpdateItem<TKey, TItem>(string itemCollectionKey, TKey key, TItem item)
        {
            // Same lock object as the readers in this service, so a reader never sees the
            // dictionary while a key is being replaced.
            lock(LockObject)
            {
                // Throws if the key holds a collection typed with other TKey or TItem generic
                // arguments.
                var collection = CacheUtils.GetCollection<Dictionary<TKey, TItem>>(itemCollectionKey);
                if (collection != null)
                {
                    void UpdateCacheElementWithDictionary(Dictionary<TKey, TItem> cacheDictionary)
                    {
                        var cacheEvent = CacheEventsEnum.AfterAddItemInCollection;
                        // Remove then Add replaces the value, and the raised event shows whether
                        // this was an add or an update.
                        if (cacheDictionary.ContainsKey(key))
                        {
                            cacheDictionary.Remove(key);
                            cacheEvent = CacheEventsEnum.AfterUpdateItemInCollection;
                        }

                        cacheDictionary.Add(key, item);
                        CacheEventsHub.OnCacheModified(this, cacheEvent, itemCollectionKey);
                    }
                    UpdateCacheElementWithDictionary(collection);
                    
                    return;
                }
                    
                // Reached when the entry is absent or holds a null value. Only the second case
                // removes anything; an absent collection is left to load fully later.
                if (CacheUtils.ContainsKey(itemCollectionKey))
                {
                    // if previous collection was already flagged as expired, don't try to retrieve item in the expiring list, just fetch it again, expiration should be renewed
                    Logger.Debug($"Cant't update specific item in {itemCollectionKey} : clears the entire collection to enforce reload at next access.");
                    CacheUtils.Cleanup(itemCollectionKey);
                }
            }
        }

        public bool ContainsItemCollection(string itemCollectionKey)
        {
            return CacheUtils.ContainsKey(itemCollectionKey);
        }

        /// <summary>
        /// Remove an item from a cached collection.<br/>
        /// If the cached collection does not contain the key, or a cache entry exists for the key without a collection, the entire entry is removed to enforce reload at next access.<br/>
        /// If no cache exists at this time for the requested key, nothing is done.
        /// </summary>
        public void RemoveItem<TKey, TItem>(string itemCollectionKey, TKey key)
        {
            lock(LockObject)
            {
                var collection = CacheUtils.GetCollection<Dictionary<TKey, TItem>>(itemCollectionKey);
                // A key that is not in the cached collection falls through and evicts the whole
                // collection, so the next read reloads it from the data source.
                if (collection != null && collection.ContainsKey(key))
                {
                    collection.Remove(key);
                    CacheEventsHub.OnCacheModified(this, CacheEventsEnum.AfterRemoveItemInCollection, itemCollectionKey);
                    return;
                }
                    
                // An eviction through Cleanup raises no hub event here; the RemovedCallback set on
                // the entry reports it.
                if (CacheUtils.ContainsKey(itemCollectionKey))
                {
                    // if previous collection was already flagged as expired, don't try to retrieve item in the expiring list, just fetch it again, expiration should be renewed
                    Logger.Debug($"Cant't update specific item in {itemCollectionKey} : clears the entire collection to enforce reload at next access.");
                    CacheUtils.Cleanup(itemCollectionKey);
                }
            }
        }

        #endregion
    }
}
