/*
 * Caches whole lists under a collection key. Each list is loaded, and optionally mapped, only when
 * CacheUtils has no entry for that key; later calls get the stored List instance back. Both
 * overloads hold the shared LockObject, fill in a missing lifetime from the lifetime manager, and
 * relay cache events to CacheEventsHub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Mapping;
using NLog;

namespace CalreVik.Framework.Cache
{
    /// <summary>
    /// A specialized representation of CacheServiceBase class for working with list objects 
    /// </summary>
    public class CacheServiceList : CacheServiceBase
    {
        private static readonly ILogger Logger = LogManager.GetLogger("Cache");

        public CacheServiceList(ICacheUtils cacheUtils, ICacheLifetimeManager lifetimeManager) : base(cacheUtils, lifetimeManager)
        {
        }

        public List<TBLLType> GetFullList<TDALType, TBLLType>(string itemCollectionKey, Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper, int? lifetimeMinutes = null) where TDALType:class where TBLLType : class
        {
            lock (LockObject)
            {
                // A null lifetime is resolved per key here because
                // AddOrRetrieveCollectionFromCache throws when it receives none.
                if (!lifetimeMinutes.HasValue)
                {
                    lifetimeMinutes = LifetimeManager.GetCollectionLifetime(itemCollectionKey);
                }

                // The loader lambda runs only on a cache miss. On a hit, the stored list reference
                // is returned, so every caller gets the same List object and sees changes made to
                // it.
                return CacheUtils.AddOrRetrieveCollectionFromCache<List<TBLLType>>(itemCollectionKey, () =>
                {
                    var list = loadDataMethod();
                    var convertedList = itemMapper.MapList(list);
                    return convertedList;
                }, CacheEventCallback, lifetimeMinutes);
            }

            // Local function passed as the CacheModifiedCallback; it forwards first-load, expiry
            // and removal events raised by CacheUtils to the hub.
            void CacheEventCallback(object sender, CacheEventsEnum cacheEvent, string item)
            {
                CacheEventsHub.OnCacheModified(sender, cacheEvent, item);
            }
        }

        public List<TObjectType> GetFullList<TObjectType>(string itemCollectionKey, Func<IList<TObjectType>> loadDataMethod, int? lifetimeMinutes = null) where TObjectType : class
        {
            lock (LockObject)
            {
                if (!lifetimeMinutes.HasValue)
                {
                    lifetimeMinutes = LifetimeManager.GetCollectionLifetime(itemCollectionKey);
                }

                return CacheUtils.AddOrRetrieveCollectionFromCache<List<TObjectType>>(itemCollectionKey, () =>
                {
                    var list = loadDataMethod();
                    // ToList copies the loaded items into a new List, so the cached value is a
                    // List<TObjectType> even when the loader returns another IList type, which the
                    // type check on later reads requires.
                    var convertedList = list.ToList();
                    return convertedList;
                }, CacheEventCallback, lifetimeMinutes);
            }

            void CacheEventCallback(object sender, CacheEventsEnum cacheEvent, string item)
            {
                CacheEventsHub.OnCacheModified(sender, cacheEvent, item);
            }
        }
    }

}
