using System;
using System.Collections;
using System.Collections.Generic;

namespace CalreVik.Framework.Cache
{
    /// <summary>
    /// Utility class to handle caching. 
    /// Wrapper around MemoryCache, 
    /// giving an uniform access to caching.
    /// </summary>
    public interface ICacheUtils
    {
        /// <summary>
        /// Clears the cache for the given collection
        /// </summary>
        void Cleanup(string itemCollectionKey);

        /// <summary>
        /// Clears the cache from all items
        /// </summary>
        void CleanupAll(Func<KeyValuePair<string, object>, bool> predicate = null);

        /// <summary>
        /// Returns a summary of the current cache items with their number of item.
        /// </summary>
        string CacheContentSummary(bool html = false);

        /// <summary>
        /// Stores a given string value in the cache, or retrieves the currently stored value if 
        /// a key exists for this value.
        /// </summary>
        TCacheable AddOrRetrieveCollectionFromCache<TCacheable>(string itemCollectionKey, Func<ICollection> loadMethod, CacheEventsHub.CacheModifiedCallback cacheEventCallback, int? lifetimeMinutes) where TCacheable : class, ICollection;
        
        /// <summary>
        /// Retrieves a collection from the cache, using its itemCollectionKey.
        /// Returns null if not existing.
        /// Throws an exception if a value exists for this key, but if it is
        /// not of the right type.
        /// </summary>
        TCacheable GetCollection<TCacheable>(string itemCollectionKey) where TCacheable : class, ICollection;

        /// <summary>
        /// Checks if a key is existing in cache
        /// </summary>
        bool ContainsKey(string itemCollectionKey);

        /// <summary>
        /// Stores a given element in the cache, or retrieves the currently stored value if 
        /// a key exists for this element.
        /// </summary>
        T AddOrRetrieveElementFromCache<T>(string keyCache, T model, CacheEventsHub.CacheModifiedCallback cacheEventCallback, int? lifetimeMinutes);

        /// <summary>
        /// Retrieves a element from the cache, using its itemCollectionKey.
        /// Returns null if not existing.
        /// Throws an exception if a value exists for this key, but if it is
        /// not of the right type.
        /// </summary>
        T GetElement<T>(string itemCollectionKey);
    }
}
