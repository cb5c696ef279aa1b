using System;

namespace CalreVik.Framework.Cache
{
    /// <summary>
    /// Carries the cache event and the affected collection key; the key is null for
    /// AfterCleanupAll.
    /// </summary>
    public class CacheUpdateEventArgs:EventArgs
    {
        public CacheUpdateEventArgs(CacheEventsEnum cacheEvent, string itemCollectionKey)
        {
            CacheEvent = cacheEvent;
            ItemCollectionKey = itemCollectionKey;
        }
        
        /// <summary>
        /// Cache event name
        /// </summary>
        public CacheEventsEnum CacheEvent {get;}

        /// <summary>
        /// The name of the item collection which was modified
        /// </summary>
        public string ItemCollectionKey { get; }
    }
}
