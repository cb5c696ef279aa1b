namespace CalreVik.Framework.Cache
{
    /// <summary>
    /// These values are raised through CacheEventsHub.OnCacheModified; ExpiredCollection and
    /// RemovedCollection come from the MemoryCache removal callback.
    /// </summary>
    public enum CacheEventsEnum
    {
        /// <summary>
        /// Produced after the first full load of a collection 
        /// </summary>
        AfterFirstLoadCollection,
        /// <summary>
        /// Produced after the addition of a specific item in a collection
        /// </summary>
        AfterAddItemInCollection,
        /// <summary>
        /// Produced after the update of an item in a collection
        /// </summary>
        AfterUpdateItemInCollection,
        /// <summary>
        /// Produced after the removing of an item in a collection
        /// </summary>
        AfterRemoveItemInCollection,
        /// <summary>
        /// Produced after the complete reload of a cache after the cache removal of all collections
        /// </summary>
        AfterCleanupAll,
        /// <summary>
        /// Produced when a collection expires
        /// </summary>
        ExpiredCollection,
        /// <summary>
        /// Produced when an entry leaves the cache for any reason other than expiry, such as
        /// Cleanup or memory pressure.
        /// </summary>
        RemovedCollection,
        /// <summary>
        /// Name of ExpiredCollection used by the cache utilities
        /// </summary>
        AfterExpiration = ExpiredCollection,
        /// <summary>
        /// Produced when a collection is read from the cache
        /// </summary>
        CacheRead,
        /// <summary>
        /// Produced when the cache is cleared
        /// </summary>
        CacheClear
    }
}
