using CalreVik.Framework.Mapping;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Framework.Cache
{
    /// <summary>
    /// Cached business object full list retrieval service
    /// </summary>
    public class CacheServiceList : CacheServiceBase
    {
        #region Fields

        private static readonly ILogger Logger = LogManager.GetLogger("Cache");

        #endregion

        #region Ctor

        /// <summary>
        /// Create a new service to retrieve cached items. Using a cache util and a lifetime manager to retrieve cache expiration times.
        /// Do not use it, only for dependency injection
        /// </summary>
        public CacheServiceList(ICacheUtils cacheUtils, ICacheLifetimeManager lifetimeManager) : base(cacheUtils, lifetimeManager)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Get a collection from cache, using AddOrRetrieveCollectionFromCache. Item will be added to the cache if it is not present yet.<br/>
        /// Collection may be automatically purged from the cache from the cache expiration time settings.
        /// </summary>
        /// <typeparam name="TDALType">Type of the database object containing the item</typeparam>
        /// <typeparam name="TBLLType">Type of the business object containing the item</typeparam>
        /// <param name="itemCollectionKey">The key of the collection in cache. Will also be used to automatically retrieve cache lifetime.</param>
        /// <param name="loadDataMethod">The method to retrieve the list to be cached, if they are not already in cache</param>
        /// <param name="itemMapper">The mapper to transform the load data method result into the business objects to be cached</param>
        /// <param name="lifetimeMinutes">Optional lifetime of the cache element. If null, lifetime depends on setting associated to this collection mode, or an highly inefficient default timespan will be used.</param>
        public List<TBLLType> GetFullList<TDALType, TBLLType>(string itemCollectionKey, Func<IList<TDALType>> loadDataMethod, BaseMapper<TDALType, TBLLType> itemMapper, int? lifetimeMinutes = null)
            where TDALType : class where TBLLType : class
        {
            lock(LockObject)
            {
                lifetimeMinutes = lifetimeMinutes ?? LifetimeManager.GetCollectionLifetime(itemCollectionKey);

                // Runs only when the collection is missing from the cache. Its result is stored,
                // and callers share that same list instance.
                List<TBLLType> LoadCollectionMethod()
                {
                    var dalElements = loadDataMethod();

                    return itemMapper.MapList(dalElements);
                }

                void CacheEventCallback(object sender, CacheEventsEnum cacheEvent, string item){
                    CacheEventsHub.OnCacheModified(sender, cacheEvent, item);
                }
                // The returned list is the cached instance, so changes made by a caller are
                // visible to every later caller until the entry expires.
                var mappedList = CacheUtils.AddOrRetrieveCollectionFromCache<List<TBLLType>>(itemCollectionKey, LoadCollectionMethod, CacheEventCallback, lifetimeMinutes);
                return mappedList;
            }
        }
        
        /// <summary>
        /// Get a collection of a business object loaded and turned into a nonspecific object model from cache, using AddOrRetrieveCollectionFromCache.<br/>
        /// Item will be added to the cache if it is not present yet. Returned collection may be automatically purged from the cache from the cache expiration time settings.
        /// </summary>
        /// <typeparam name="TObjectType">Type of the retrieved collections items</typeparam>
        /// <param name="itemCollectionKey">The key of the collection in cache. Will also be used to automatically retrieve cache lifetime.</param>
        /// <param name="loadDataMethod">The method to retrieve the list of retrieved object to be cached, if they are not already in cache</param>
        /// <param name="lifetimeMinutes">Optional lifetime of the cache element. If null, lifetime depends on setting associated to this collection mode, or an highly inefficient default timespan will be used (this is a collection of standard objects, no need for granular control).</param>
        public List<TObjectType> GetFullList<TObjectType>(string itemCollectionKey, Func<IList<TObjectType>> loadDataMethod, int? lifetimeMinutes = null)
            where TObjectType : class
        {
            // Same pattern without a mapper: ToList copies the loader's result, so the cached list
            // is not the loader's own instance.
            lock(LockObject)
            {
                lifetimeMinutes = lifetimeMinutes ?? LifetimeManager.GetCollectionLifetime(itemCollectionKey);

                List<TObjectType> loadCollectionMethod()
                {
                    var dalElements = loadDataMethod();

                    return dalElements.ToList();
                }

                void CacheEventCallback(object sender, CacheEventsEnum cacheEvent, string item){
                    CacheEventsHub.OnCacheModified(sender, cacheEvent, item);
                }
                var mappedList = CacheUtils.AddOrRetrieveCollectionFromCache<List<TObjectType>>(itemCollectionKey, loadCollectionMethod, CacheEventCallback, lifetimeMinutes);
                return mappedList;
            }
        }
        #endregion
    }
}
