using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Mapping;
using NLog;

namespace CalreVik.Framework.Cache
{
    /// <summary>
    /// A specialized representation of the CacheServiceBase class for working with caching indexes.
    /// TKey denotes the type of index used and TBLLType denotes the actual indexed objects.
    /// </summary>
    public class CacheServiceIndexedList : CacheServiceBase
    {
        /// <summary>
        /// All cache services log under the same "Cache" logger name, so one logging rule covers
        /// every cache class.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger("Cache");

        /// <summary>
        /// Both dependencies are passed to the base class, which exposes them as CacheUtils and
        /// LifetimeManager.
        /// </summary>
        public CacheServiceIndexedList(ICacheUtils cacheUtils, ICacheLifetimeManager lifetimeManager) : base(cacheUtils, lifetimeManager)
        {
        }

        /// <summary>
        /// Retrieves the entire collection
        /// </summary>
        public Dictionary<TKey, TBLLType> GetDictionary<TDALType, TBLLType, TKey>(string itemCollectionKey, Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper, Func<TBLLType, TKey> keySelector, int? lifetimeMinutes=null) where TDALType:class where TBLLType:class
        {
            // The same lock as the item edits, so the collection is not read while an item is
            // being added, replaced or removed.
            lock (LockObject)
            {
                // A null lifetime is resolved per collection key here, because CacheUtils rejects a
                // null lifetime with a CacheSystemException.
                if (!lifetimeMinutes.HasValue)
                {
                    lifetimeMinutes = LifetimeManager.GetCollectionLifetime(itemCollectionKey);
                }
                // The loader runs only when the key is absent from the cache, so the data source is
                // hit once per lifetime rather than once per call.
                Func<ICollection> loadEntireCollectionMethod = () =>
                {
                    var baseList = loadDataMethod();

                    // ToDictionary throws on a duplicate key, so the key selector must give a distinct
                    // key for every mapped item.
                    var baseCollection = itemMapper.MapKeyValuePairList(baseList, keySelector).ToDictionary(x => x.Key, x => x.Value);

                    return baseCollection;
                };

                // Cache events are passed on to the shared hub, so subscribers hear of first load,
                // expiry and removal of this collection.
                CacheEventsHub.CacheModifiedCallback cacheEventCallback = (sender, cacheEvent, item) =>
                {
                    CacheEventsHub.OnCacheModified(sender, cacheEvent, item);
                };

                // This LOAD STRATEGY is for operations on the entire collection. If expiracy is active, it shold reload the entire collection at expiracd time.
                var itemCollection = CacheUtils.AddOrRetrieveCollectionFromCache<Dictionary<TKey, TBLLType>>(itemCollectionKey, loadEntireCollectionMethod, cacheEventCallback, lifetimeMinutes);
                return itemCollection;
            }
        }

        /// <summary>
        /// Retrieves the entire list as an enumerable object
        /// </summary>
        public IEnumerable<TBLLType> GetEnumerable<TDALType, TBLLType, TKey>(string itemCollectionKey, Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper, Func<TBLLType, TKey> keySelector, int? lifetimeMinutes = null) where TDALType : class where TBLLType : class
        {
            // This copies the values under the lock, so an item update made while the caller
            // enumerates them does not break the enumeration.
            lock (LockObject)
            {
                var dictionary = GetDictionary(itemCollectionKey, loadDataMethod, itemMapper, keySelector, lifetimeMinutes);
                return dictionary.Values.ToList();
            }
        }

        /// <summary>
        /// Loads a full list of items. Ideally this should only be called once, at startup time.
        /// </summary>
        public IList<TBLLType> GetList<TDALType, TBLLType, TKey>(string itemCollectionKey, Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper, Func<TBLLType, TKey> keySelector, int? lifetimeMinutes = null) where TDALType : class where TBLLType : class
        {
            // ToList makes a copy, so adding to or removing from the returned list leaves the
            // cache unchanged.
            lock (LockObject)
            {
                var enumerableList = GetEnumerable(itemCollectionKey, loadDataMethod, itemMapper, keySelector, lifetimeMinutes);
                return enumerableList.ToList();
            }
        }

        /// <summary>
        /// Loads an item for which a key is provided.
        /// If incremental collection is not available, loads the entire collection
        /// to search in it.
        /// </summary>
        public TBLLType GetItem<TDALType, TBLLType, TKey>(string itemCollectionKey, Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper, Func<TBLLType, TKey> keySelector, TKey key, bool allowNonExisting = true, int? lifetimeMinutes = null) where TDALType : class where TBLLType : class
        {
            // A single missing key still loads the entire collection when it is not yet cached.
            lock (LockObject)
            {
                var dictionary = GetDictionary(itemCollectionKey, loadDataMethod, itemMapper, keySelector, lifetimeMinutes);
                if (dictionary.TryGetValue(key, out var item))
                {
                    return item;
                }
            }

            // With allowNonExisting set, a missing key gives null; otherwise it raises
            // MissingElementException.
            if (allowNonExisting)
            {
                return null;
            }

            throw new MissingElementException(key.ToString(), typeof(TBLLType), $"Unable to retrieve requested object from collection {itemCollectionKey}");
        }

        /// <summary>
        /// This is an iterator, so nothing runs until it is enumerated, and a missing key throws
        /// only when enumeration reaches it. Example: keys {1, 9, 2} where 9 is absent and
        /// allowNonExisting is false gives item 1 and then throws.
        /// </summary>
        public IEnumerable<TBLLType> GetItems<TDALType, TBLLType, TKey>(string itemCollectionKey, Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper, Func<TBLLType, TKey> keySelector, IEnumerable<TKey> keys, bool allowNonExisting = true, int? lifetimeMinutes = null) where TDALType : class where TBLLType : class
        {
            var dictionary = GetDictionary(itemCollectionKey, loadDataMethod, itemMapper, keySelector, lifetimeMinutes);

            foreach (var key in keys)
            {
                if (dictionary.TryGetValue(key, out var item))
                {
                    yield return item;
                }
                else
                {
                    if (allowNonExisting)
                    {
                        continue;
                    }
                    throw new MissingElementException(key.ToString(), typeof(TBLLType), $"Unable to retrieve requested object from collection {itemCollectionKey}");
                }
            }
        }

        /// <summary>
        /// Updates a specific item in the collection and 
        /// notifies linked items of changed done in the collection, 
        /// which supposes the collection was already existing.
        /// </summary>
        public void AddOrUpdateItem<TKey, TItem>(string itemCollectionKey, TKey key, TItem item)
        {
            // The lock serialises item edits made through this service on the shared dictionary,
            // and the reads of GetDictionary, GetList and GetItem take the same lock.
            lock (LockObject)
            {
                var collection = CacheUtils.GetCollection<Dictionary<TKey, TItem>>(itemCollectionKey);
                if (collection != null)
                {
                    CacheEventsEnum cacheEvent;
                    // Removing and then adding is how the event type is chosen; Add alone would
                    // throw on a key that already exists.
                    if (collection.ContainsKey(key))
                    {
                        collection.Remove(key);
                        cacheEvent = CacheEventsEnum.AfterUpdateItemInCollection;
                    }
                    else
                    {
                        cacheEvent = CacheEventsEnum.AfterAddItemInCollection;
                    }
                    collection.Add(key, item);

                    CacheEventsHub.OnCacheModified(this, cacheEvent, itemCollectionKey);
                }
                else
                {
                    // The key exists but GetCollection returned null, so the value is null and
                    // cannot be patched; dropping it forces a full reload on next access.
                    if (CacheUtils.ContainsKey(itemCollectionKey))
                    {
                        Logger.Debug($"Cant't update specific item in {itemCollectionKey} : clears the entire collection to enforce reload at next access.");
                        CacheUtils.Cleanup(itemCollectionKey);
                    }
                }
            }
        }

        public bool ContainsItemCollection(string itemCollectionKey)
        {
            return CacheUtils.ContainsKey(itemCollectionKey);
        }

        /// <summary>
        /// Removes a specific item from the collection and 
        /// notifies linked items of changed done in the collection, 
        /// which supposes the collection was already existing.
        /// </summary>
        public void RemoveItem<TKey, TItem>(string itemCollectionKey, TKey key)
        {
            // The same lock as AddOrUpdateItem, so a remove cannot interleave with an update on
            // the same collection.
            lock (LockObject)
            {
                var collection = CacheUtils.GetCollection<Dictionary<TKey, TItem>>(itemCollectionKey);
                if (collection != null && collection.ContainsKey(key))
                {
                    collection.Remove(key);

                    CacheEventsHub.OnCacheModified(this, CacheEventsEnum.AfterRemoveItemInCollection, itemCollectionKey);
                }
                else
                {
                    // This also runs when the collection is loaded but does not hold the key, so
                    // removing an absent key drops the whole collection.
                    if (CacheUtils.ContainsKey(itemCollectionKey))
                    {
                        Logger.Debug($"Cant't update specific item in {itemCollectionKey} : clears the entire collection to enforce reload at next access.");
                        CacheUtils.Cleanup(itemCollectionKey);
                    }
                }
            }
        }

    }
}
